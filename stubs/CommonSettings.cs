// Stand-in for the product maker's settings library: the values come from the program's App.config.
using System.Configuration;

namespace Fenlalio.CommonLibrary.Common
{
    public static class CommonSettings
    {
        public static string ApplicationName => ConfigurationManager.AppSettings["ApplicationName"];
        public static string SystemUserCode => ConfigurationManager.AppSettings["SystemUserCode"];
        public static string SystemCompanyCode => ConfigurationManager.AppSettings["SystemCompanyCode"];
    }
}
