/*
 * Single-method contract for closing the application, taking no arguments.
 */
namespace ObveVik.Interfaces
{
    public interface ICloseApplication
    {
        void CloseApplication();
    }
}
