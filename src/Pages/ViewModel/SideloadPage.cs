/*
 * Turns sideloading on when its command runs, then moves to the install progress page. If setting
 * SideloadEnabled throws, it shows the failed page with the GenericInstallError text from
 * application resources.
 */
using NGenuityInstaller.Properties;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows;

namespace NGenuityInstaller.Pages.ViewModel
{
    public class SideloadPage : BasePage
    {
        protected override void CommandActionAsync(object obj)
        {
            try
            {
                SetupApplication.SideloadEnabled = true;

                Activate(new PageEventArgs
                {
                    NextPage = PageType.InstallProgressPage,
                    ActivationType = ActivationType.After
                });
            }
            catch (Exception)
            {
                // Arg is the raw resource value, which FailedPage shows as Error only when it is a
                // string.
                Activate(new PageEventArgs
                {
                    NextPage = PageType.FailedPage,
                    ActivationType = ActivationType.Before,
                    Arg = Application.Current.Resources["GenericInstallError"]
                });
            }
        }
    }
}
