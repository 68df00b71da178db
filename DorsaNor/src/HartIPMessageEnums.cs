/*
 * Numeric codes for HART-IP message IDs and message types; each enum has an Unknown member of
 * 0xFFFF, which lies outside the values of its other members.
 */
namespace DorsaNor
{
    public enum HartIPMessageID
    {
        SessionInitiate      = 0,
        SessionClose         = 1,
        KeepAlive            = 2,
        TokenPassingPdu      = 3,
        Discovery            = 128,
        Unknown              = 0xFFFF
    }

    public enum HartIPMessageType
    {
        Request              = 0,
        Response             = 1,
        PublishNotification  = 2,
        NAK                  = 15,
        Unknown              = 0xFFFF
    }
}
