using System;
using System.Linq;
using System.Windows;
using Windows.ApplicationModel.Core;

namespace NGenuityInstaller.Pages.ViewModel
{
    public class InitPage : BasePage
    {
        /// <summary>
        /// Picks the first page: failure for old Windows or a store edition, otherwise
        /// newer-version or welcome, depending on the installed package.
        /// </summary>
        protected override void CommandActionAsync(object obj)
        {
            // Release 1809 is the minimum; anything lower stops on the failure page with the
            // MinimumWindowsVersion text.
            if (SetupApplication.ReleaseId < 1809)
            {
                base.Activate(new PageEventArgs
                {
                    NextPage = PageType.FailedPage,
                    ActivationType = ActivationType.Before,
                    Arg = Application.Current.Resources["MinimumWindowsVersion"]
                });
            }
            else
            {
                if (SetupApplication.PackageManager.FindPackages().Where(p => p.Id.Name.Contains("33C30B79.HyperXNGenuity")).Any())
                {
                    base.Activate(new PageEventArgs { NextPage = PageType.FailedPage, ActivationType = ActivationType.Before, Arg = Application.Current.Resources["StoreVersionDetected"]  });
                }
                else
                {
                    try
                    {
                        // First throws when nothing matches, so a machine without the package
                        // lands in the catch and starts at the welcome page.
                        var Version = SetupApplication.PackageManager.FindPackages()
                        .Where(p => p.Id.Name.Contains("com.fennetro.ngenuity2")).First().Id.Version;

                        if (SetupApplication.PackageVersion < new System.Version(Version.Major, Version.Minor, Version.Build, Version.Revision))
                        {
                            base.Activate(new PageEventArgs { NextPage = PageType.NewerVersionPage });
                        }
                        else
                        {
                            base.Activate(new PageEventArgs { NextPage = PageType.WelcomePage });
                        }
                    }
                    catch (Exception)
                    {
                        base.Activate(new PageEventArgs { NextPage = PageType.WelcomePage });
                    }
                }



            }
        }
    }
}
