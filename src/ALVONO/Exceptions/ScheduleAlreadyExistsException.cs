/*
 * ScheduleAlreadyExistsException is an AlvonoException with a caller-supplied message and Code 0.
 */
namespace ALVONO.Exceptions
{
    public class ScheduleAlreadyExistsException : AlvonoException
    {
        public ScheduleAlreadyExistsException(string message) : base(message) { }
    }
}
