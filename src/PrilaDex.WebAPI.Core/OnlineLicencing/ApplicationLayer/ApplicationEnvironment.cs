/*
 * Supplies the licensing library with a per-user folder: a fixed subfolder under the roaming
 * application data directory, recomputed on each read and not created here.
 */
using System;
using PrilaDex.OnlineLicencing.Interfaces;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.ApplicationLayer
{
    internal class ApplicationEnvironment : IApplicationEnvironment
    {
        public string WindowsUserCompanyFolder
        {
            get
            {
                string userDataFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sage");
                return userDataFolder;
            }
        }
    }
}
