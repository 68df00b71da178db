/*
 * Wraps one device value with a state; GetValueOrDefault covers every non-Valid state.
 */
namespace LorvonorCore
{
	public interface ILorvonorDeviceParamter<T>
	{
		LorvonorDeviceParameterState State { get; }

		T Value { get; }

		T GetValueOrDefault(T defaultValue);

		bool Equals(object obj);
	}
}
