/*
 * Names the installer's pages, and each name must match a page view model class name because
 * BasePage parses the class name into this enum.
 */
namespace NGenuityInstaller
{
    public enum PageType
    {
        InitPage = 0,
        WelcomePage = 1,
        EulaPage = 2,
        InstallProgressPage = 3,
        NewerVersionPage = 4,
        SideloadPage = 5,
        InstallationCompletedPage = 6,
        FailedPage = 7
    }
}
