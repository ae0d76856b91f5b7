/*
 * PingException is a plain AlvonoException with Code 0 and the default message.
 */
namespace ALVONO.Exceptions
{
    public class PingException : AlvonoException
    {
        public PingException() : base() { }


    }
}
