/*
 * Picks the installer's first page. An OS release below the minimum, or an installed package whose
 * name contains the store package name, leads to the failure page, with a message resource as the
 * argument. Otherwise the installed package's version, if any, is compared with this installer's
 * version to choose the newer-version page or the welcome page.
 */
using System;
using System.Linq;
using System.Windows;
using Windows.ApplicationModel.Core;

namespace NGenuityInstaller.Pages.ViewModel
{
    public class InitPage : BasePage
    {
        protected override void CommandActionAsync(object obj)
        {
            if (SetupApplication.ReleaseId < SetupApplication.MinReleaseId)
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
                if (SetupApplication.PackageManager.FindPackages().Where(p => p.Id.Name.Contains(SetupApplication.StorePackageName)).Any())
                {
                    base.Activate(new PageEventArgs { NextPage = PageType.FailedPage, ActivationType = ActivationType.Before, Arg = Application.Current.Resources["StoreVersionDetected"]  });
                }
                else
                {
                    try
                    {
                        // First throws when no matching package is installed; the catch below
                        // treats that as a fresh install.
                        var installedVersion = SetupApplication.PackageManager.FindPackages()
                        .Where(p => p.Id.Name.Contains(SetupApplication.PackageName)).First().Id.Version;

                        if (SetupApplication.PackageVersion < new Version(installedVersion.Major, installedVersion.Minor, installedVersion.Build, installedVersion.Revision))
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
