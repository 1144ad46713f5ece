/*
 * Base view model for the installer pages. Each page exposes one command that runs its action, and
 * it raises CommandActivated to request a move to another page. A page's PageType comes from its
 * class name, and pages compare equal by runtime type alone.
 */
using System;
using System.Windows.Input;
using Windows.Foundation;

namespace NGenuityInstaller.Pages.ViewModel
{
    public enum ActivationType
    {
        None = 0,
        Before,
        After
    }

    public class PageEventArgs
    {
        public PageType NextPage { get; set; }
        public ActivationType ActivationType { get; set; } = ActivationType.None;
        public object Arg { get; set; }
    }

    public abstract class BasePage : ViewModelBase
    {
        /// <summary>
        /// Listeners receive the page and the requested next page. InstallProgressPage also
        /// subscribes to its own event so that it can clean up.
        /// </summary>
        public event TypedEventHandler<BasePage, PageEventArgs> CommandActivated;
        public ICommand Command
        {
            get;
        }

        protected abstract void CommandActionAsync(object obj);

        protected BasePage()
        {
            Command = new RelayCommand(CommandActionAsync, null);
        }

        protected void Activate(PageEventArgs args)
        {
            CommandActivated?.Invoke(this, args);
        }

        /// <summary>
        /// Enum.Parse throws for a subclass whose name is not a PageType member, such as a class
        /// named HelpPage.
        /// </summary>
        public PageType PageType => (PageType)Enum.Parse(typeof(PageType), this.GetType().Name);

        public override int GetHashCode()
        {
            return this.GetType().GetHashCode();
        }

        /// <summary>
        /// Two instances of the same page class are equal whatever their state, which matches
        /// GetHashCode above.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.GetType() == obj.GetType();
        }
    }
}
