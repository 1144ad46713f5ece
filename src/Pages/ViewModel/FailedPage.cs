/*
 * Shows an installation error. A string command parameter sets the displayed Error text, and a
 * null parameter shuts the setup application down.
 */
namespace NGenuityInstaller.Pages.ViewModel
{
    public class FailedPage : BasePage
    {
        public string Error
        {
            get => Get<string>();
            set => Set(value: value);
        }

        protected override void CommandActionAsync(object obj)
        {
            // A parameter of any other type is ignored.
            switch (obj)
            {
                case string s:
                    Error = s;
                    break;
                case null:
                    SetupApplication.Shutdown();
                    break;
            }
        }
    }
}
