namespace SoltaRia.GALRILOR.Applications.Controllers
{
    /// <summary>
    /// A part of the program that ApplicationController starts: Initialize once the library is
    /// open, Run once the main window exists (to place views and commands), Shutdown at the end.
    /// </summary>
    public interface IModuleController
    {
        void Initialize();

        void Run();

        void Shutdown();
    }
}
