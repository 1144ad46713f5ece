/*
 * The page's only command action shuts the setup application down.
 */
namespace NGenuityInstaller.Pages.ViewModel
{ 
    public class NewerVersionPage : BasePage
    {
        protected override void CommandActionAsync(object obj)
        { 
            SetupApplication.Shutdown();
        }
    }
}
