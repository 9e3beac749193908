// Stand-in for the publisher's SDK (P_SDK). The package-signature check cannot be verified here, so it
// always answers that the package is not original.
using System;
using System.Collections.Generic;

namespace P_SDK
{
    public class PSDK
    {
        private bool m_StartNetWorkCheck;

        public static PSDK Instance { get; } = new PSDK();

        public bool StartNetWorkCheck
        {
            get { return m_StartNetWorkCheck; }
            set
            {
                m_StartNetWorkCheck = value;
                Console.WriteLine("PSDK StartNetWorkCheck " + value);
            }
        }
    }

    public static class Tools
    {
        public static bool IsBreak_Android(List<string> packageNames, string hash256) { return true; }

        public static bool IsBreak_IOS(List<string> teamIds) { return true; }
    }
}
