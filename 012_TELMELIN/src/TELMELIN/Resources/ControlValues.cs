/*
 * Lists named control-sequence choices, with NONE as the zero default.
 */
namespace TELMELIN.Resources
{
    internal enum ControlValues
    {
        NONE = 0,
        STX = 1,
        ETX = 2,
        CR = 3,
        LF = 4,
        CRLF = 5
    }
}
