/*
 * Starts installation from the welcome screen. Its command marks setup as installing, turns
 * sideloading on and requests the install progress page, falling back to the failed page if either
 * step throws.
 */
namespace NGenuityInstaller.Pages.ViewModel
{
    using System;
    using System.Windows;
    public class WelcomePage : BasePage
    {
        public Visibility SideloadVisibility
        {
            get => Get<Visibility>();
            set => Set(value: value);
        }

        public WelcomePage()
        {
            // Read once at construction, so later changes to SideloadEnabled do not update it.
            // Hidden, unlike Collapsed, still reserves layout space.
            SideloadVisibility = SetupApplication.SideloadEnabled ? Visibility.Hidden : Visibility.Visible;
        }
        protected override void CommandActionAsync(object obj)
        {
            try
            {
                SetupApplication.Installing = true;

                SetupApplication.SideloadEnabled = true;

                Activate(new PageEventArgs
                {
                    NextPage = PageType.InstallProgressPage,
                    ActivationType = ActivationType.After
                });
            }
            catch (Exception)
            {
                // Installing is reset here because InstallProgressPage, which normally clears it,
                // will not run.
                SetupApplication.Installing = false;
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
