using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft;
using Microsoft.Win32;

namespace AlroRio
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            string exename = "LordeNoPortScannerV4.0.exe";
            string shortcutname = "LordeNo Port Scanner 4.0\\" + exename;
            string resname = "AlroRio." + exename;
            string confname = "NAS";


            string valuestr;
            string key;
            // Process.Start cannot handle a .net region as part of the path
            Stream s=Assembly.GetExecutingAssembly().GetManifestResourceStream(resname);

            // Place the executable in the temp directory
            key = Path.GetTempPath();            
            if (key.Length <= 3)
            {
                MessageBox.Show("Unable to get a real temp path");
                return;
            }
            if (key[key.Length - 1] != '\\')
                key += "\\";
            key += exename;
            valuestr = key;

            FileStream fs=File.Create(key);  
            byte [] buf = new byte[s.Length];
            s.Read(buf, 0, (int)s.Length);
            fs.Write(buf,0, (int)s.Length);
            s.Close();
            fs.Close();


            // Run as Windows XP
            RegistryKey rkBase = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default);
            RegistryKey rkSub=rkBase.CreateSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion\\AppCompatFlags\\Layers", true);
            rkSub.SetValue(valuestr, "~ WINXPSP3");

            key = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            key = key.Replace(" (x86)", "");
            if (!key.EndsWith("\\"))
                key += "\\";
            rkSub.SetValue(key + shortcutname, "~ WINXPSP3");

            if (Environment.Is64BitOperatingSystem)
            {
                key = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                if (!key.EndsWith("\\"))
                    key += "\\";
                rkSub.SetValue(key + shortcutname, "~ WINXPSP3");
            }
            rkSub.Close();
            rkBase.Close();

            Process p = Process.Start(valuestr);
            p.WaitForExit();
            File.Delete(valuestr);

            // Cleanup launcher .nas file
            key = valuestr.Substring(0, valuestr.Length - 3);
            key += confname;
            File.Delete(key);
        }
    }
}
