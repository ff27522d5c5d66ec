// Stand-in for the maker's common library (AbCommons): the members that the program names.
using System;
using System.Diagnostics;

namespace AbCommons.Enums
{
    public enum LicenseTypeEnum
    {
        Free,
        Licensed_100,
        PlusOpenSource_400,
        AbProPortable,
        LicenseSE
    }
}

namespace AbCommons.Internet
{
    public static class InternetTools
    {
        /// <summary>Hands the address to the system's opener; where there is none, prints it.</summary>
        public static void OpenURL(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception)
            {
                Console.WriteLine(url);
            }
        }
    }
}
