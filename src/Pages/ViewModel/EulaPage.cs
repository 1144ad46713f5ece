/*
 * After the licence is accepted, goes straight to installation when SideloadDefault is set.
 * Otherwise it goes to the sideload page first.
 */
namespace NGenuityInstaller.Pages.ViewModel
{ 
    public class EulaPage : BasePage
    { 

        protected override void CommandActionAsync(object obj)
        {
            // Only the installation route sets ActivationType to Before; the sideload route keeps
            // the default of None.
            if (SetupApplication.SideloadDefault)
                Activate(new PageEventArgs
                {
                    NextPage = PageType.InstallProgressPage,
                    ActivationType = ActivationType.Before
                });
            else
                Activate(new PageEventArgs
                {
                    NextPage = PageType.SideloadPage,
                });
        }
    }
}
