/*
 * A static holder for installer-wide state: the package manager, the assembly version, the OS
 * release id and the sideload policy. The static constructor reads ReleaseId from the registry and
 * picks how the policy is read and written. Below release 2004 it uses the AllowAllTrustedApps
 * DWORD. From 2004 on it uses the AicEnabled string, which counts as enabled when it equals
 * "Anywhere". The starting value is kept in SideloadDefault, and an application Exit hook calls
 * TryRestoreSideload to put the policy back. Shutdown raises ShutdownRequested before shutting the
 * application down.
 */
using System;
using System.Reflection;
using System.Windows;
using Windows.Management.Deployment;
using Windows.System;
using Windows.UI.Shell;
using Microsoft.Win32;

namespace NGenuityInstaller
{
    /// <summary>
    /// Представляет класс, который хранит инфраструктурные данные для всех типов установки
    /// и предоставляет типизированный доступ к API приложения.
    /// </summary>
    public static class SetupApplication
    {
        #region Public Constants

        public const string PackageName = "com.fennetro.ngenuity2";
        public const string StorePackageName = "33C30B79.HyperXNGenuity";
        public const int MinReleaseId = 1809;
        private const int MinSideloadReleaseId = 2004;

        #endregion

        #region Private Static Readonly Fields

        /// <summary>
        /// These are the defaults when the static constructor does not replace them: reading gives
        /// false and writing does nothing. A real setter is installed only when the policy starts
        /// disabled, so if it starts enabled, assigning SideloadEnabled has no effect.
        /// </summary>
        private static readonly Func<bool> sideloadGet = () => false;
        private static readonly Action<bool> sideloadSet = value => { };

        #endregion

        #region Public Static Properties

        /// <summary>
        /// Возвращает менеджер пакетов.
        /// </summary>
        public static PackageManager PackageManager { get; } = new PackageManager();

        /// <summary>
        /// Возвращает текущую версию приложения.
        /// </summary>
        public static Version PackageVersion { get; } = Assembly.GetAssembly(typeof(SetupApplication)).GetName().Version;

        /// <summary>
        /// Возвращает состояние sideload политики на момент запуска.
        /// </summary>
        public static bool SideloadDefault { get; }

        /// <summary>
        /// id установленной версии ОС.
        /// </summary>
        public static int ReleaseId { get; }

        /// <summary>
        /// Возвращает или задаёт состояние процесса установки/удаления.
        /// </summary>
        public static bool Installing { get; set; } = false;

        /// <summary>
        /// Возвращает или задаёт состояние sideload политики.
        /// </summary>
        public static bool SideloadEnabled
        {
            get => sideloadGet();
            set => sideloadSet(value);
        }

        #endregion

        #region Public Static Events

        /// <summary>
        /// Возникает в момент закрытия программы (по CancelCommand).
        /// </summary>
        public static event Action ShutdownRequested;

        #endregion

        #region Static Constructor

        static SetupApplication()
        {
            try
            {
                // A missing or non-numeric value makes this line throw. ReleaseId then becomes -1,
                // which takes the pre-2004 branch below.
                ReleaseId = int.Parse(Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ReleaseId", "").ToString());
            }
            catch (Exception)
            {
                ReleaseId = -1;
            }

            try
            {
                if (ReleaseId < MinSideloadReleaseId)
                {
                    // On older releases, any value other than the integer 0 counts as enabled. A
                    // missing value defaults to 0, which means disabled.
                    sideloadGet = () => !Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\AppModelUnlock", "AllowAllTrustedApps", 0).Equals(0);
                }
                else
                {
                    sideloadGet = () => Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer", "AicEnabled", "Anywhere").Equals("Anywhere");
                }

                SideloadDefault = sideloadGet();

                if (SideloadDefault == false)
                {
                    if (ReleaseId < MinSideloadReleaseId)
                    {
                        sideloadSet = value => Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\AppModelUnlock", "AllowAllTrustedApps", value ? 1 : 0, RegistryValueKind.DWord);
                    }
                    else
                    {
                        // The current value is captured so that setting false writes it back. For
                        // example, if the stored value was X, true writes "Anywhere" and false
                        // writes X again.
                        string falseValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer", "AicEnabled", "Anywhere").ToString();
                        sideloadSet = value => Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer", "AicEnabled", value ? "Anywhere" : falseValue, RegistryValueKind.String);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while probing the policy leaves SideloadDefault false.
                SideloadDefault = false;
            }

            if (Application.Current != null)
            {
                // The restore hook is attached only if a WPF application exists at the moment this
                // constructor runs.
                Application.Current.Exit += (s, e) => TryRestoreSideload();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes SideloadDefault back only when the current value differs, so nothing is written
        /// if the policy was never changed. Returns false if a registry read or write throws.
        /// </summary>
        public static bool TryRestoreSideload()
        {
            try
            {
                if (SideloadDefault != SideloadEnabled)
                {
                    SideloadEnabled = SideloadDefault;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void Shutdown()
        {
            // Subscribers run first (MainWindow unhooks its closing prompt here), so the shutdown
            // that follows does not ask for confirmation a second time.
            ShutdownRequested?.Invoke();
            Application.Current.Shutdown();
        }

        #endregion
    }
}
