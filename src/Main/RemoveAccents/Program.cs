/*
 * Starts the program by running the company repair window as its main form on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace AlneDex.Database.Community.Migration.Companies.DataRepairs
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.Run(new CompanyRepairOperations());
        }
    }
}
