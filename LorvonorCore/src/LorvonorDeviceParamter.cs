using System;

namespace LorvonorCore
{
    /// <summary>
    /// This class assists the core and the pluins to pass device data in a consistent way to AS.
    /// Within this class, a device parameter can be marked as not available or not supported.
    /// Alternatively, for device parameters which are currently not available, but should, when available,
    /// also be checked, add a property which returns ILorvonorDeviceParameter&lt;T>. Since the methods available
    /// in this generic interface are always with read-only all device data can get refreshed and
    /// passed to AS in a consitent way.
    /// </summary>
    public class LorvonorDeviceParamter<T> : ILorvonorDeviceParamter<T>
    {
        /// <summary>
        /// Gets the state of the device parameter. If it is Valid, the parameter can be accessed using the Value property.
        /// </summary>
        public LorvonorDeviceParameterState State { get; private set; }

        /// <summary>
        /// Gets the value of the device parameter. The value is only valid if the State is Valid.
        /// </summary>
        public T Value { get; private set; }

        /// <summary>
        /// Initializes a device parameter which contains a valid value.
        /// </summary>
        /// <param name="value"></param>
        public LorvonorDeviceParamter(T value)
        {
            // Only this constructor sets Valid, so a Valid parameter always holds a value set on
            // purpose. Value may still be null when T is a reference type.
            this.Value = value;
            this.State = LorvonorDeviceParameterState.Valid;
        }

        /// <summary>
        /// Initializes a device parameter which contains no valid value. Only
        /// use this constructor if state is not valid. The use of Valid does not
        /// make any sense because here no value is passed?!?
        /// </summary>
        /// <param name="state"></param>
        public LorvonorDeviceParamter(LorvonorDeviceParameterState state)
        {
            // Valid is rejected because this overload has no value to go with it. Value stays at
            // default(T).
            if (state == LorvonorDeviceParameterState.Valid)
            {
                throw new ArgumentException("Do not initialize DeviceParameter to valid because it has no value. Use overloaded constructor and directly pass the valid value.", "state");
            }
            // Value is left at default(T), so the static instances below compare equal to each
            // other only when their states match.
            this.State = state;
        }

        /// <summary>
        /// Returns the value of the device parameter if the state is valid. Otherwise, the specified default value is returned.
        /// </summary>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public T GetValueOrDefault(T defaultValue)
        {
            if (this.State == LorvonorDeviceParameterState.Valid)
            {
                return this.Value;
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Compare device parameters by its content, i.e. state and value.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            var dp = obj as LorvonorDeviceParamter<T>;
            if (dp == null)
            {
                return false;
            }

            if (dp.State != this.State)
            {
                return false;
            }

            // Null values are compared by hand, so a null Value never causes a call on a null
            // reference.
            if (this.Value == null)
            {
                return (dp.Value == null);
            }
            else
            {
                return this.Value.Equals(dp.Value);
            }
        }

        /// <summary>
        /// Gets a hash code describing the content of the device parameter.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            int hashCode = this.State.GetHashCode();
            if (this.Value != null)
            {
                // OR-ing lets different values share a hash code, but equal parameters still
                // always get equal codes, which is all Equals needs. With state Valid (4) and a
                // value hash of 1 the result is 5, the same as state 5 or 1 alone.
                hashCode |= this.Value.GetHashCode();
            }
            return hashCode;
        }

        /// <summary>
        /// Helper constant to return a device parameter which is not supported.
        /// </summary>
        public static readonly LorvonorDeviceParamter<T> NotSupported = new LorvonorDeviceParamter<T>(LorvonorDeviceParameterState.NotSupported);

        /// <summary>
        /// Helper constant to return a device parameter which is currently not available.
        /// </summary>
        public static readonly LorvonorDeviceParamter<T> NotAvailable = new LorvonorDeviceParamter<T>(LorvonorDeviceParameterState.NotAvailable);

        /// <summary>
        /// Helper constant to return a device parameter which is not authenticated.
        /// </summary>
        public static readonly LorvonorDeviceParamter<T> NotAuthenticated = new LorvonorDeviceParamter<T>(LorvonorDeviceParameterState.NotAuthorized);

        /// <summary>
        /// Helper constant to return a device parameter with unknown state.
        /// </summary>
        public static readonly LorvonorDeviceParamter<T> Unknown = new LorvonorDeviceParamter<T>(LorvonorDeviceParameterState.Unknown);
    }
}
