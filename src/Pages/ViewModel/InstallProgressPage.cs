/*
 * Installs the bundled app packages and reports overall progress. When the command runs,
 * InstallPackagesAsync first runs a driver unloader off the UI thread. It then writes each of four
 * embedded packages to a temp file, trusts the package's signing certificate if needed and deploys
 * it through the package manager, updating Progress as it goes. The temp paths are kept in
 * tmpFiles so they can be removed on application exit or when this page requests navigation. At
 * the end it activates either the completion page or the failed page with the error text.
 */
using NGenuityInstaller.Properties;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows;
using Windows.Foundation;
using Windows.Management.Deployment;

namespace NGenuityInstaller.Pages.ViewModel
{
    public class InstallProgressPage : BasePage
    {
        public uint Progress
        {
            get => Get<uint>();
            set => Set(value: value);
        }

        /// <summary>
        /// Holds the temp paths for the package files. It stays null until InstallPackagesAsync
        /// fills it, and RemoveTempFiles checks for that.
        /// </summary>
        private string[] tmpFiles = null;

        private void RemoveTempFiles()
        {
            if (tmpFiles == null)
                return;

            foreach (string tmp in tmpFiles)
            {
                // Files that are already gone are skipped, so this can run both on navigation and
                // again on exit.
                if (File.Exists(tmp))
                {
                    File.Delete(tmp);
                }
            }
        }

        /// <summary>
        /// Reads the package signature from the appx, which is a zip archive, and extracts the
        /// signer's certificate. If that certificate fails chain verification, it is added to the
        /// local machine root store. Returns false if any step throws.
        /// </summary>
        private static bool InstallCertificate(byte[] appx)
        {
            // CreateFromSignedFile needs a file path, so the signature is written to a uniquely
            // named temp file.
            var tmpFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".p7x");
            var result = false;

            try
            {
                using (var ms = new MemoryStream(appx, false))
                {
                    using (var zip = new ZipArchive(ms, ZipArchiveMode.Read))
                    {
                        // First throws if the archive has no AppxSignature.p7x entry, and the
                        // catch below turns that into a false result.
                        var entry = zip.Entries.First(e => e.Name == "AppxSignature.p7x");
                        using (var stream = entry.Open())
                        {
                            using (var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine))
                            {
                                var buffer = new byte[entry.Length];
                                // ReadExactly throws if the entry stream yields fewer bytes than
                                // its declared length.
                                stream.ReadExactly(buffer, 0, buffer.Length);
                                File.WriteAllBytes(tmpFileName, buffer);
                                var cert = X509Certificate.CreateFromSignedFile(tmpFileName);
                                using (var certificate = new X509Certificate2(cert))
                                {
                                    if (!certificate.Verify())
                                    {
                                        store.Open(OpenFlags.ReadWrite);
                                        // The Contains check stops a rerun from adding the same
                                        // certificate twice.
                                        if (!store.Certificates.Contains(certificate))
                                        {
                                            store.Add(certificate);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                result = true;
            }
            catch (Exception)
            {
            }

            // The temp signature file is deleted whether or not the certificate step succeeded.
            if (File.Exists(tmpFileName))
                File.Delete(tmpFileName);

            return result;
        }

        /// <summary>
        /// Writes two embedded binaries into a HXMEM folder under the temp path, runs the unloader
        /// with the runas verb so Windows prompts for elevation, waits for it to finish, then
        /// deletes the folder. Any failure, including a declined elevation prompt, is swallowed so
        /// installation continues.
        /// </summary>
        private void UninstallDDR4Driver()
        {
            try
            {
                var tmpDir = Path.Combine(Path.GetTempPath(), "HXMEM");

                // Creating temp dir
                if (!Directory.Exists(tmpDir))
                {
                    Directory.CreateDirectory(tmpDir);
                }

                var otipciDllPath = Path.Combine(tmpDir, "otipci.dll");
                // The DLL is written into the same folder that becomes the unloader's working
                // directory.
                File.WriteAllBytes(otipciDllPath, Resources.otipci);

                var unloadDrvPath = Path.Combine(tmpDir, "UnloadSelviTecRamDrv.exe");
                File.WriteAllBytes(unloadDrvPath, Resources.UnloadSelviTecRamDrv);

                var processStartInfo = new ProcessStartInfo();
                processStartInfo.FileName = unloadDrvPath;
                processStartInfo.WorkingDirectory = tmpDir;
                processStartInfo.UseShellExecute = true;
                processStartInfo.Verb = "runas";

                var process = new Process();
                process.StartInfo = processStartInfo;
                process.Start();

                process.WaitForExit();

                // The recursive delete removes both written files. It is skipped if any earlier
                // step threw.
                Directory.Delete(tmpDir, true);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns true only when no exception escapes and the last package's deployment completes.
        /// Either way it ends by activating the next page itself.
        /// </summary>
        private async Task<bool> InstallPackagesAsync()
        {
            var result = true;
            string error = null;
            try
            {
                var percentage = 0f;
                // There is one temp path per entry in appxs, and the loop below indexes both
                // arrays together, so they must stay the same length.
                tmpFiles = new string[4];
                byte[][] appxs = new[]
                {
                        Resources.Microsoft_NET_Framework,
                        Resources.Microsoft_NET_Runtime,
                        Resources.Microsoft_VCLibs,
                        Resources.Setup
                    };

                for (int i = 0; i < tmpFiles.Length; i++)
                {
                    // GetTempFileName creates an empty .tmp file, which the package bytes are
                    // later written into.
                    tmpFiles[i] = Path.GetTempFileName();
                }

                // Each package gets an equal share of the progress bar: 100 / 4 = 25 percent.
                percentage = 100f / appxs.Length;

                try
                {
                    // Run off the UI thread so the page stays responsive while the unloader runs.
                    await Task.Run(UninstallDDR4Driver);
                    Application.Current.Exit += (s, e) => RemoveTempFiles();

                    // Subscribing to its own CommandActivated means the final Activate below also
                    // deletes the temp files and calls TryRestoreSideload.
                    CommandActivated += (BasePage s, PageEventArgs e) =>
                    {
                        RemoveTempFiles();
                        SetupApplication.TryRestoreSideload();
                    };

                    for (var i = 0; i < appxs.Length; i++)
                    {
                        // OpenWrite does not truncate, but the temp file starts empty, so the
                        // written bytes make up the whole file.
                        using (var fs = File.OpenWrite(tmpFiles[i]))
                        {
                            fs.Write(appxs[i], 0, appxs[i].Length);
                        }

                        // The result is ignored, so deployment is attempted even if the
                        // certificate step failed.
                        InstallCertificate(appxs[i]);

                        try
                        {
                            var operation = SetupApplication.PackageManager.AddPackageAsync(new Uri(tmpFiles[i]), null, DeploymentOptions.ForceApplicationShutdown);
                            operation.Progress = (op, p) =>
                            {
                                // Overall percent is the share of the packages already finished
                                // plus this package's share scaled by its own progress. For i = 2
                                // at 40 percent: 2 * 25 + 40 * 25 / 100 = 60.
                                Progress = (uint)(i * percentage + (p.percentage * percentage) / 100);
                            };
                            var r = await operation;

                            // Only a non-completed last package, Setup, stops the loop and fails
                            // the install. An earlier package that does not complete does not
                            // change the result.
                            if (operation.Status != AsyncStatus.Completed && i >= appxs.Length - 1)
                            {
                                result = false;
                                error = r.ErrorText;
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            // An exception from an earlier package is swallowed and the loop moves
                            // on. One from the last package is rethrown to the outer catch, which
                            // records its message.
                            if (i >= appxs.Length - 1)
                                throw e;
                        }
                    }
                }
                catch (Exception e)
                {
                    result = false;
                    error = e.Message;
                }
                finally
                {
                    // Installing is cleared on every path out of the inner block, whether it
                    // succeeds or fails.
                    SetupApplication.Installing = false;
                }
            }
            catch (Exception e)
            {
                // Only failures outside the inner try land here, such as loading the embedded
                // resources or creating temp files. In that case the full exception text becomes
                // the error.
                error = e.ToString();
                result = false;
            }

            if (result)
            {
                Activate(new PageEventArgs
                {
                    NextPage = PageType.InstallationCompletedPage,
                    ActivationType = ActivationType.Before,
                    Arg = null
                });
            }
            else
            {
                // FailedPage receives the error string as Arg, and its command shows a string
                // argument as Error.
                Activate(new PageEventArgs
                {
                    NextPage = PageType.FailedPage,
                    ActivationType = ActivationType.Before,
                    Arg = error
                });
            }

            return result;
        }

        protected override void CommandActionAsync(object obj)
        {
            // The task is not awaited, so the command returns at once while installation and
            // progress updates continue.
            InstallPackagesAsync();
        }
    }
}
