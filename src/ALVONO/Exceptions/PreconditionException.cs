namespace ALVONO.Exceptions
{
    /// <summary>
    /// Thrown by the Precondition checks in AlvonoException. Code is 0.
    /// </summary>
    public class PreconditionException : AlvonoException
    {
        public PreconditionException(string message) : base(message) { }


    }
}
