using System;
using System.Windows.Forms;

namespace ReclameCutter
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Runs on without a main form, so the finished window outlives the start screen.
            new StartScreen().Show();
            Application.Run();
        }
    }
}
