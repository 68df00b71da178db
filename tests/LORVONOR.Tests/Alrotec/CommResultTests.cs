/*
 * Checks how a communication result sorts its error code into the application, ALROTEC and
 * user-defined groups, including a user result that carries its own numeric code next to
 * UserDefinedError.
 */
using LorvonorAlrotecProtocol;
using Xunit;

namespace LORVONOR.Tests.Alrotec
{
    public class CommResultTests
    {
        /// <summary>Reaches the protected user result, as a device class does.</summary>
        private class DeviceClass : AlrotecCommunicationBaseClass
        {
            /// <summary>
            /// Never called, since the class exists only to reach the protected user result through
            /// its static method.
            /// </summary>
            private DeviceClass() : base(null, null) { }
            protected override void CommThreadCallback(CommTask commTask, CommResult result) { }
            public static CommResult UserResult(ushort code) { return new CommUserResult(code, "details"); }
        }

        [Fact]
        public void ErrorCodeGroupsAreReadWithTheirMasks()
        {
            var canceled = new AlrotecCommunicationBaseClass.CommResult(ErrorCode.Canceled);
            Assert.True(canceled.IsApplicationError);
            Assert.False(canceled.IsALROTECError);
            Assert.True(new AlrotecCommunicationBaseClass.CommResult(ErrorCode.ConfigurationAlreadyInProgress).IsApplicationError);

            var noAnswer = new AlrotecCommunicationBaseClass.CommResult(ErrorCode.AlrotecNoAnswer);
            Assert.True(noAnswer.IsALROTECError);
            Assert.False(noAnswer.IsApplicationError || noAnswer.IsUserDefinedError);

            // User code 4 is kept apart in UserErrorCode while ErrorCode reports only the group,
            // and the result counts as neither a success nor an application error.
            AlrotecCommunicationBaseClass.CommResult user = DeviceClass.UserResult(4);
            Assert.Equal(ErrorCode.UserDefinedError, user.ErrorCode);
            Assert.Equal(4, user.UserErrorCode);
            Assert.True(user.IsUserDefinedError);
            Assert.False(user.IsSuccessful || user.IsApplicationError);
        }
    }
}
