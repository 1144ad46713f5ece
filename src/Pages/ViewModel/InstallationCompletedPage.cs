/*
 * Completion page model: reports whether the installed app is running, and on a boolean command
 * optionally launches it, then shuts the installer down; a null command refreshes the running
 * state.
 */
using System;
using System.Linq;
using System.Windows;
using Windows.System;

namespace NGenuityInstaller.Pages.ViewModel
{
    public class InstallationCompletedPage : BasePage
    {
        public bool IsRunning
        {
            get { return Get<bool>(); }
            set { Set<bool>(value); }
        }

        public InstallationCompletedPage()
        {
            UpdateIsRunning();
        }

        /// <summary>
        /// Not awaited: IsRunning changes only after the diagnostic query finishes, later than the
        /// constructor returns.
        /// </summary>
        private async void UpdateIsRunning()
	{
            var apps = await AppDiagnosticInfo.RequestInfoAsync();
            // The app counts as running when a reported app's package family name contains the
            // PackageName resource.
            IsRunning = apps.Any(v => v.AppInfo.PackageFamilyName.Contains(Application.Current.Resources["PackageName"].ToString()));
        }

        protected async override void CommandActionAsync(object obj)
        {
            if (obj is bool launch)
            {
                if (launch)
                {
                    var appPackage = SetupApplication.PackageManager.FindPackages().Where(p => p.Id.Name.Contains(Application.Current.Resources["PackageName"].ToString())).FirstOrDefault();
                    if (appPackage != null)
                    {
                        var appEntries = await appPackage.GetAppListEntriesAsync();
                        var appEntryFirst = appEntries.FirstOrDefault();

                        if (appEntryFirst != null)
                        {
                            appEntryFirst.LaunchAsync();
                        }
                    }


                }
                // Runs for both true and false, so the installer closes whether or not a launch
                // was chosen.
                SetupApplication.Shutdown();
            }
            else if (obj == null)
            {
                UpdateIsRunning();
            }
        }
    }

    
}
