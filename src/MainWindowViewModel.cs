/*
 * Holds one page object per PageType value and tracks which page is shown. Pages are created by
 * reflection, so each enum name must match a BasePage subclass in BasePage's own namespace. The
 * constructor subscribes to every page's CommandActivated event and then runs the InitPage
 * command. From there, all navigation goes through OnCommandActivated.
 */
using NGenuityInstaller.Pages.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace NGenuityInstaller
{
    /// <summary>
    /// Представляет собой ViewModel для MainWindow.
    /// </summary>
    public class MainWindowViewModel : ViewModelBase
    {
        #region Public Properties

        /// <summary>
        /// Получает или задаёт тип текущей страницы (страница, которая в данный момент отображается).
        /// </summary>
        public PageType CurrentPage
        {
            get { return Get<PageType>(); }
            set { Set<PageType>(value); }
        }

        /// <summary>
        /// If an enum name has no matching type, Type.GetType returns null and
        /// Activator.CreateInstance throws, so the view model cannot be built.
        /// </summary>
        public IDictionary<PageType, BasePage> Pages { get; } = Enum.GetValues(typeof(PageType)).Cast<PageType>().ToDictionary(k => k, v => (BasePage)Activator.CreateInstance(Type.GetType(string.Format("{0}.{1}", typeof(BasePage).Namespace, v))));

        #endregion

        #region Public Constructors

        public MainWindowViewModel()
        {
            foreach (var page in Pages.Values)
            {
                page.CommandActivated += OnCommandActivated;
            }
            Pages[PageType.InitPage].Command.Execute(null);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// With After, CurrentPage is switched first so the page is visible while its command runs.
        /// With Before, the command runs first and the switch follows. Any other activation type,
        /// or a NextPage with no entry in Pages, only sets CurrentPage. Null args are ignored.
        /// </summary>
        private void OnCommandActivated(BasePage sender, PageEventArgs args)
        {
            if (args != null)
            {
                if (Pages.TryGetValue(args.NextPage, out BasePage page) == true)
                {
                    switch (args.ActivationType)
                    {
                        case ActivationType.After:
                            CurrentPage = args.NextPage;
                            page.Command.Execute(args.Arg);
                            return;
                        case ActivationType.Before:
                            page.Command.Execute(args.Arg);
                            CurrentPage = args.NextPage;
                            return;
                    }
                }
                CurrentPage = args.NextPage;
            }
        }

        #endregion
    }
}
