/*
 * Carries the outcome of a controller operation as a Type value; the parameterless constructor
 * starts at Unknown until a caller assigns a real result.
 */
namespace BelriRo.Utils.Controller
{
    public class ControllerError
    {
        public ControllerError.Type ErrorType { get; set; }

        public ControllerError()
        {
            this.ErrorType = Type.Unknown;
        }

        public ControllerError(ControllerError.Type errorType)
        {
            this.ErrorType = errorType;
        }

        public enum Type
        {
            Success,
            CannotLock,
            Timeout,
            Unknown,
        }
    }
}
