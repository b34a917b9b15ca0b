/*
 * Drives an external CertificateGenerator executable to issue, revoke, convert, re-key, sign and
 * request certificates, and exchanges data with it through one temporary file per call. Every
 * operation resolves the executable with GetCertificateGeneratorPath and creates an owner-only
 * file with GetTempFile. It then writes '-name value' request lines, starts the process with '-f'
 * pointing at that file, waits for it to exit, and reads the same file back, expecting
 * '-thumbprint', '-error', key or certificate lines in place of the request. Certificates and
 * private keys travel inline as ByteString text rather than as file paths, and a finally block
 * deletes the temp file whatever the outcome. The static CertificateGeneratorPath and
 * TempFileFolder settings are shared by all calls, and CreateCertificate and Create both normalise
 * the caller's CreateCertificateSettings in place through SetSuitableDefaults before writing
 * anything.
 */
#region Using Directives

using System;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

using NormeTra.UaBase;
#endregion

namespace NormeTra.UaBase
{
    /// <summary>
    /// Creates certificates through the the CertificateGenerator utility.
    /// </summary>
    public class CertificateFactory : IDisposable
    {
        #region Private Fields
        /// <summary>
        /// Only Dispose(bool) sets this, and it is only checked to skip a second pass; the class
        /// holds no handles, so disposing changes nothing else.
        /// </summary>
        private bool m_disposed;
        #endregion

        #region Public Properties
        /// <summary>
        /// Supplies the certificate store for the instance method CreateCertificate; the static
        /// methods that open stores take their provider as a parameter instead.
        /// </summary>
        public ISecurityProvider SecurityProvider { get; private set; }

        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public CertificateFactory(ISecurityProvider provider)
        {
            // Stored as given with no null check, so a null provider only surfaces when
            // CreateCertificate opens the store, after the utility has already run and written the
            // certificate.
            SecurityProvider = provider;
        }

        /// <summary>
        /// Gets or sets the path to the CertificateGenerator utility.
        /// </summary>
        /// <value>The path to the CertificateGenerator utility.</value>
        public static string CertificateGeneratorPath { get; set; }

        /// <summary>
        /// Gets or sets the folder used to store temporary files.
        /// </summary>
        /// <value>The temporary file folder.</value>
        public static string TempFileFolder { get; set; }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// An overrideable version of the Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls harmless; the disposing argument is not
            // consulted because there is nothing to release beyond marking the object.
            if (!m_disposed)
            {
                m_disposed = true;
            }
        }

        /// <summary>
        /// Frees any unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Routes the public call through the virtual overload so a derived class can add its
            // own cleanup; the class declares no finalizer.
            Dispose(true);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the path of a newly created, empty file that only the current Windows user can
        /// open, for use as the request/response file shared with the utility. The file is created
        /// and its ACL replaced before callers write passwords or private keys into it, and each
        /// caller owns the file and deletes it in its own finally block.
        /// </summary>
        private static string GetTempFile()
        {
            string path = null;

            // use a temp file the user can only access.
            if (String.IsNullOrEmpty(TempFileFolder))
            {
                // Path.GetTempFileName already creates a zero-byte file in the user's temp folder;
                // the File.Create below just truncates it again before the ACL is changed.
                path = Path.GetTempFileName();
            }

            // use a specific folder for temp files.
            else
            {
                // TempFileFolder is joined with a backslash and a random 8.3-style name, so the
                // folder must already exist, because File.Create below does not create
                // directories; e.g. 'D:\Work' gives 'D:\Work\<random name>'.
                path = TempFileFolder + "\\" + Path.GetRandomFileName();
            }

            // A failure while creating the file or rewriting its ACL deletes the file and
            // rethrows, so callers never receive a path whose permissions were not narrowed.
            try
            {
                // create temp file.
                using (File.Create(path)) { }

                // set ACL for temp file so it is only readable by current user.
                FileSecurity security = new FileInfo(path).GetAccessControl();

                // ignore any inherited rules.
                security.SetAccessRuleProtection(true, false);

                // remove all access rights for all users.
                foreach (FileSystemAccessRule access in security.GetAccessRules(true, true, typeof(NTAccount)))
                {
                    // Removes the explicit rules, read with NTAccount identities; together with
                    // the inheritance protection set above, this leaves an empty ACL before the
                    // single owner rule is added.
                    security.RemoveAccessRule(access);
                }

                // add the rights for the logged on user.
                FileSystemAccessRule rule = new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl, AccessControlType.Allow);
                // Only the current process identity gets FullControl; the utility is started as a
                // child process under that same identity, so it can still read the request and
                // rewrite the file.
                security.AddAccessRule(rule);

                // set the new ACL.
                new FileInfo(path).SetAccessControl(security);
            }
            catch
            {
                // Deletes the partly protected file before rethrowing the original exception to
                // the caller.
                File.Delete(path);
                throw;
            }

            // The file exists and is empty when returned.
            return path;
        }
        #endregion Private Methods

        #region ICertificateFactory Members

        /// <summary>
        /// Creates a new certificate. The CertificateGenerator utility is used to create the certificate.
        /// </summary>
        /// <param name="storePath">The path to the certificate store where the certificate is saved.</param>
        /// <param name="settings">The settings. </param>
        public ICertificate CreateCertificate(string storePath, CreateCertificateSettings settings)
        {
            // Issues a certificate into storePath using this object's SecurityProvider and returns
            // the certificate the store finds by thumbprint; no null check is made on that result.
            // It changes settings in place through the defaults and subject delimiter. Unlike the
            // static Create, every failure inside the inner try is rewrapped as a
            // BadUnexpectedError StatusException.
            if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceStackModuleInfo>.InterfaceCall("=> CertificateFactory.CreateCertificate");
            }

            // The outer try/finally only pairs the entry and exit interface-call trace lines, so
            // the exit line is written even when an exception escapes.
            try
            {
                // check if the store is a windows certificate store.
                if (!SecurityUtils.IsWindowStorePath(storePath))
                {
                    // With SuppressExceptions set, an unusable directory comes back empty, and the
                    // check below turns that into a BadConfigurationError that names the original
                    // storePath.
                    string path = FilePathUtils.GetAbsoluteDirectoryPath(storePath, new FilePathSettings { CreateAlways = true, SuppressExceptions = true });

                    if (String.IsNullOrEmpty(path))
                    {
                        throw new StatusException(StatusCodes.BadConfigurationError, "The specified certificate store does not exist. StorePath='" + storePath + "'");
                    }

                    // From here storePath is the absolute form, which is both what the utility
                    // receives and what the store is later opened with, so the two agree on the
                    // same directory.
                    storePath = path;
                }

                // Traces the settings before SetSuitableDefaults runs, so the log shows what the
                // caller passed; KeySize is logged under the PublicKeyAlgorithm label.
                if (TraceBase<TraceStackModuleInfo>.IncludeData)
                {
                    var blk = TraceBase<TraceStackModuleInfo>.StartDataBlock();
                    TraceBase<TraceStackModuleInfo>.Data(blk, "CreateCertificate {");
                    TraceBase<TraceStackModuleInfo>.Data(blk, "StorePath={0}", storePath);
                    TraceBase<TraceStackModuleInfo>.Data(blk, "ApplicationName={0}", settings.CommonName);
                    TraceBase<TraceStackModuleInfo>.Data(blk, "SubjectName={0}", settings.SubjectName);
                    TraceBase<TraceStackModuleInfo>.Data(blk, "ApplicationUri={0}", settings.ApplicationUri);
                    TraceBase<TraceStackModuleInfo>.Data(blk, "DomainNames={0}", new Variant(settings.DomainNames));
                    TraceBase<TraceStackModuleInfo>.Data(blk, "PublicKeyAlgorithm={0}", settings.KeySize);
                    TraceBase<TraceStackModuleInfo>.Data(blk, "StartTime={0}", settings.StartTime);
                    TraceBase<TraceStackModuleInfo>.Data(blk, "LifetimeInMonths={0}", settings.LifetimeInMonths);
                    TraceBase<TraceStackModuleInfo>.Data(blk, "HashSizeInBits={0}", settings.HashSizeInBits);
                    TraceBase<TraceStackModuleInfo>.Data(blk, "IsCA={0}", settings.IsCA);
                    TraceBase<TraceStackModuleInfo>.Data(blk, "PrivateKeyFormat={0}", settings.PrivateKeyFormat);
                    TraceBase<TraceStackModuleInfo>.Data(blk, "}");
                    TraceBase<TraceStackModuleInfo>.EndDataBlock(blk);
                }

                // Resolves the executable before anything is written. Existence is not checked
                // here, so a missing file only shows up when Process.Start throws inside the inner
                // try, where the catch rewraps it.
                FileInfo executablePath = GetCertificateGeneratorPath();

                // set reasonable defaults if values are not supplied.
                SetSuitableDefaults(settings);

                // Runs after SetSuitableDefaults, so both a caller-supplied subject and the
                // generated 'CN=.../DC=...' default leave here in the '/'-separated form written
                // to the request file.
                settings.SubjectName = SecurityUtils.ChangeSubjectNameDelimiter(settings.SubjectName, '/');

                // write request file.
                string tempFile = GetTempFile();

                // Covers writing, running, parsing and the store lookup, so the temp file, which
                // may hold passwords, is deleted on every path.
                try
                {
                    // write input file to issue certificate.
                    StreamWriter ostrm = new StreamWriter(tempFile);
                    // The request is plain text with one '-name value' per line; '-cmd' comes
                    // first, and it is also the marker used below to recognise a file the utility
                    // never rewrote.
                    ostrm.WriteLine("-cmd issue");
                    ostrm.WriteLine("-storePath {0}", storePath);
                    if (!String.IsNullOrEmpty(settings.CommonName)) ostrm.WriteLine("-applicationName {0}", settings.CommonName);
                    if (!String.IsNullOrEmpty(settings.SubjectName)) ostrm.WriteLine("-subjectName {0}", settings.SubjectName);
                    // The key password is written in clear text, which is why GetTempFile limits
                    // the file to the current user and the trace helper masks option names
                    // containing 'Password'.
                    if (!String.IsNullOrEmpty(settings.PrivateKeyPassword)) ostrm.WriteLine("-password {0}", settings.PrivateKeyPassword);

                    // The application URI and domain names are sent only for non-CA certificates;
                    // for a CA, SetSuitableDefaults likewise skips building and validating the
                    // URI.
                    if (!settings.IsCA)
                    {
                        if (!String.IsNullOrEmpty(settings.ApplicationUri)) ostrm.WriteLine("-applicationUri {0}", settings.ApplicationUri);

                        // Domain names are joined with commas and no spaces, e.g. ['host1',
                        // 'plant.local'] becomes '-domainNames host1,plant.local'; a null or empty
                        // list omits the line.
                        if (settings.DomainNames != null && settings.DomainNames.Count > 0)
                        {
                            StringBuilder buffer = new StringBuilder();

                            for (int ii = 0; ii < settings.DomainNames.Count; ii++)
                            {
                                if (buffer.Length > 0)
                                {
                                    buffer.Append(",");
                                }

                                buffer.Append(settings.DomainNames[ii]);
                            }

                            ostrm.WriteLine("-domainNames {0}", buffer.ToString());
                        }
                    }

                    // KeySize is at least 1024 and a multiple of 1024 here, because
                    // SetSuitableDefaults either adjusted it or threw.
                    ostrm.WriteLine("-keySize {0}", settings.KeySize);
                    // The start time is sent as 100-nanosecond ticks since 1 January 1601, the
                    // Windows FILETIME epoch. DateTime ticks count from year 1 in the same unit,
                    // so subtracting the 1601 ticks converts it; the Kind of StartTime is not
                    // adjusted. DateTime.MinValue means unset and omits the line.
                    if (settings.StartTime > DateTime.MinValue) ostrm.WriteLine("-startTime {0}", settings.StartTime.Ticks - new System.DateTime(1601, 1, 1).Ticks);
                    // LifetimeInMonths is at least 1 after SetSuitableDefaults.
                    ostrm.WriteLine("-lifetimeInMonths {0}", settings.LifetimeInMonths);
                    // Any hash size below 160 bits, including 0, is replaced by 256: 0 or 128 send
                    // 256, while 160, 384 or 512 pass through. Create only substitutes for 0.
                    ostrm.WriteLine("-hashSize {0}", (ushort)(settings.HashSizeInBits < 160 ? 256 : settings.HashSizeInBits));

                    if (settings.IsCA)
                    {
                        ostrm.WriteLine("-ca true");
                    }

                    // The format comparison is exact and case-sensitive, so 'pem' or null writes
                    // no '-pem' line.
                    if (settings.PrivateKeyFormat == "PEM")
                    {
                        ostrm.WriteLine("-pem true");
                    }

                    // With an issuer pair, its raw certificate and private key go inline as
                    // ByteString text, using the same '-issuerKeyFilePath' name that the other
                    // branch uses for a plain path string.
                    if (settings.Issuer != null)
                    {
                        ostrm.WriteLine("-issuerCertificate {0}", new ByteString(settings.Issuer.Certificate.GetRawData(false)));
                        ostrm.WriteLine("-issuerKeyFilePath {0}", new ByteString(settings.Issuer.PrivateKey));

                        if (!String.IsNullOrEmpty(settings.Issuer.PrivateKeyPassword))
                        {
                            ostrm.WriteLine("-issuerKeyPassword {0}", settings.Issuer.PrivateKeyPassword);
                        }

                        // '-pemInput' follows the issuer key's own format, while '-pem' above
                        // follows the format requested for the new key, as in Convert.
                        if (settings.Issuer.PrivateKeyFormat == "PEM")
                        {
                            ostrm.WriteLine("-pemInput true");
                        }
                    }
                    else
                    {
                        // Without an issuer pair, IssuerKeyFilePath and its password are passed
                        // through as strings; with neither set, no issuer lines are written.
                        if (!String.IsNullOrEmpty(settings.IssuerKeyFilePath))
                        {
                            ostrm.WriteLine("-issuerKeyFilePath {0}", settings.IssuerKeyFilePath);
                        }

                        if (!String.IsNullOrEmpty(settings.IssuerKeyFilePassword))
                        {
                            ostrm.WriteLine("-issuerKeyPassword {0}", settings.IssuerKeyFilePassword);
                        }
                    }

                    // A blank line ends the request, and Close flushes the writer so the complete
                    // file is on disk before the utility starts.
                    ostrm.WriteLine("");
                    ostrm.Close();

                    // The utility runs hidden and without redirected streams; all input and output
                    // go through the temp file named by '-f', which is quoted so paths containing
                    // spaces stay one argument.
                    Process certificateGenerator = new Process();

                    certificateGenerator.StartInfo.UseShellExecute = false;
                    certificateGenerator.StartInfo.RedirectStandardOutput = false;
                    certificateGenerator.StartInfo.RedirectStandardError = false;
                    certificateGenerator.StartInfo.RedirectStandardInput = false;
                    certificateGenerator.StartInfo.CreateNoWindow = true;
                    certificateGenerator.StartInfo.FileName = executablePath.FullName;
                    certificateGenerator.StartInfo.Arguments = "-f \"" + tempFile + "\"";
                    // The working directory is the utility's own folder, so any relative paths it
                    // uses resolve against that folder.
                    certificateGenerator.StartInfo.WorkingDirectory = executablePath.DirectoryName;

                    // Traced before Start, so the log shows the request with secrets masked, not
                    // the utility's response.
                    if (TraceBase<TraceStackModuleInfo>.IncludeData)
                    {
                        TraceCertificateGeneratorfile(executablePath, tempFile);
                    }

                    certificateGenerator.Start();
                    // Blocks with no timeout until the utility exits; the exit code is never read,
                    // so success is judged only from what the file now contains.
                    certificateGenerator.WaitForExit();

                    string line = null;
                    string thumbprint = null;

                    // Reopens the same temp file to read the response the utility wrote in place
                    // of the request.
                    StreamReader istrm = new StreamReader(tempFile);

                    try
                    {
                        // check the responses.
                        while ((line = istrm.ReadLine()) != null)
                        {
                            // Blank lines are skipped, and each remaining line is tested against
                            // '-cmd', then '-thumbprint', then '-error', in that order.
                            if (!String.IsNullOrEmpty(line))
                            {
                                // A '-cmd' line means the file still holds the request, so the
                                // utility did not process it.
                                if (line.StartsWith("-cmd"))
                                {
                                    throw new StatusException(StatusCodes.BadUnexpectedError, "Input file was not processed properly.");
                                }

                                if (line.StartsWith("-thumbprint"))
                                {
                                    // The thumbprint is the text after '-thumbprint' with
                                    // surrounding spaces trimmed; the loop stops at the first one,
                                    // so later lines, including any '-error', are not read.
                                    thumbprint = line.Substring("-thumbprint".Length).Trim();
                                    break;
                                }

                                // The whole '-error ...' line becomes the exception message, and
                                // the catch below wraps it again.
                                if (line.StartsWith("-error"))
                                {
                                    throw new StatusException(StatusCodes.BadUnexpectedError, line);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Closed before the store is opened and before the finally tries to delete
                        // the file; a delete while the reader is open would fail and be silently
                        // ignored, leaving the file behind.
                        istrm.Close();
                    }

                    if (TraceBase<TraceStackModuleInfo>.IncludeData)
                    {
                        // The thumbprint is still null here if the utility wrote neither a
                        // '-thumbprint' nor an '-error' line.
                        TraceBase<TraceStackModuleInfo>.Data("Thumbprint={0}", thumbprint);
                    }

                    ICertificate certificate = null;

                    // The store is opened on the same absolute path the utility wrote to, and the
                    // using block disposes it before the certificate is returned.
                    using (ICertificateStore store = SecurityProvider.CreateCertificateStore(storePath, false, false))
                    {
                        // get cert with key for PEM
                        if (settings.PrivateKeyFormat == "PEM")
                        {
                            // PEM output is looked up with the two-argument Find, which takes no
                            // password.
                            certificate = store.Find(thumbprint, false);
                        }
                        else if (!String.IsNullOrEmpty(settings.PrivateKeyPassword) && store is DirectoryCertificateStore)
                        {
                            // A password-protected key in a directory store is looked up through
                            // the DirectoryCertificateStore overload, which passes the password
                            // along with the thumbprint.
                            certificate = ((DirectoryCertificateStore)store).Find(null, thumbprint, true, settings.PrivateKeyPassword);
                        }
                        else
                        {
                            // Any other combination asks for the private key without a password.
                            certificate = store.Find(null, thumbprint, true, null);
                        }
                    }

                    // Returned as found; unlike Create, there is no check for a missing
                    // certificate.
                    return certificate;
                }
                catch (Exception e)
                {
                    // Every exception from writing, running, parsing or looking up, including the
                    // specific StatusExceptions thrown above, is logged and rewrapped with the
                    // original as its inner exception, so callers always see BadUnexpectedError.
                    TraceBase<TraceStackModuleInfo>.Error(e, "Could not create a certificate via a proxy.");
                    throw new StatusException(e, StatusCodes.BadUnexpectedError, "Could not create a certificate via a proxy.");
                }
                finally
                {
                    // tempFile is always set once this try is reached, since GetTempFile either
                    // returns a path or throws.
                    if (tempFile != null)
                    {
                        try
                        {
                            // Deletion failures are swallowed so they cannot replace the return
                            // value or an exception already propagating.
                            File.Delete(tempFile);
                        }
                        catch
                        {
                            // ignore errors.
                        }
                    }
                }
            }
            finally
            {
                if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceStackModuleInfo>.InterfaceCall("<= CertificateFactory.CreateCertificate");
                }
            }
        }

        /// <summary>
        /// Copies the request file into one trace data block, line by line, and replaces the value
        /// of sensitive options with '***'. It runs before the process starts, so the file still
        /// holds the request.
        /// </summary>
        private static void TraceCertificateGeneratorfile(FileInfo executablePath, string tempFile)
        {
            var blk = TraceBase<TraceStackModuleInfo>.StartDataBlock();
            TraceBase<TraceStackModuleInfo>.Data(blk, "Calling {0} with", executablePath.FullName);

            using (StreamReader istrm = new StreamReader(tempFile))
            {
                string line = null;

                while ((line = istrm.ReadLine()) != null)
                {
                    // hide passwords and private keys.
                    int index = line.IndexOf(' ');
                    // The option name is the text before the first space, or the whole line when
                    // there is no space or the line starts with one.
                    string name = (index > 0) ? line.Substring(0, index) : line;

                    // Masks any option whose name contains 'Password' in any case, such as
                    // '-password' or '-issuerKeyPassword', plus the two private key options; e.g.
                    // '-issuerKeyPassword secret' is logged as '-issuerKeyPassword ***'. Other
                    // lines, including '-publicKeyFilePath' and '-issuerCertificate', are logged
                    // in full.
                    if (name.IndexOf("Password", StringComparison.OrdinalIgnoreCase) >= 0 || name == "-privateKeyFilePath" || name == "-issuerKeyFilePath")
                    {
                        line = name + " ***";
                    }

                    TraceBase<TraceStackModuleInfo>.Data(blk, "  {0}", line);
                }
            }

            TraceBase<TraceStackModuleInfo>.EndDataBlock(blk);
        }

        /// <summary>
        /// Creates the specified certificate.
        /// </summary>
        public static ICertificate Create(ISecurityProvider provider, string storePath, CreateCertificateSettings settings)
        {
            // The static counterpart of CreateCertificate, with the provider passed explicitly. It
            // checks that the utility file exists, lets StatusExceptions from the response
            // propagate with their own message and code, and throws if the new certificate cannot
            // be found. Its trace lines reuse the CreateCertificate name.
            if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall)
            {
                TraceBase<TraceStackModuleInfo>.InterfaceCall("=> CertificateFactory.CreateCertificate");
            }

            try
            {
                // Checked inside the try so the exit trace line is still written; the settings
                // object is later changed in place.
                if (settings == null) throw new ArgumentNullException("settings");

                FileInfo executablePath = GetCertificateGeneratorPath();

                // Fails early with BadConfigurationError when the resolved path has no file,
                // before any temp file is created.
                if (!executablePath.Exists)
                {
                    throw new StatusException(StatusCodes.BadConfigurationError, "Cannnot find the Opc.Ua.CertificateGenerator utility: {0}", executablePath);
                }

                // convert the store path to an absolute path.
                if (!SecurityUtils.IsWindowStorePath(storePath))
                {
                    // Only paths that are not Windows stores are made absolute; the result is what
                    // both the utility and the later store lookup receive.
                    storePath = FilePathUtils.GetAbsoluteDirectoryPath(storePath, new FilePathSettings { CreateAlways = true });
                }

                // set reasonable defaults if values are not supplied.
                SetSuitableDefaults(settings);

                // Applied after the defaults, so the subject is '/'-separated exactly as in
                // CreateCertificate.
                settings.SubjectName = SecurityUtils.ChangeSubjectNameDelimiter(settings.SubjectName, '/');

                // write request file.
                string tempFile = GetTempFile();

                // There is no catch here, unlike CreateCertificate, so errors reach the caller
                // unwrapped; the finally still deletes the temp file.
                try
                {
                    // write input file to issue certificate.
                    StreamWriter ostrm = new StreamWriter(tempFile);
                    // Same options as CreateCertificate, except that the IssuerKeyFilePath and
                    // IssuerKeyFilePassword settings are never written when no issuer pair is
                    // given.
                    ostrm.WriteLine("-cmd issue");
                    ostrm.WriteLine("-storePath {0}", storePath);
                    if (!String.IsNullOrEmpty(settings.CommonName)) ostrm.WriteLine("-applicationName {0}", settings.CommonName);
                    if (!String.IsNullOrEmpty(settings.SubjectName)) ostrm.WriteLine("-subjectName {0}", settings.SubjectName);

                    // The URI and domain names are only sent for non-CA certificates, matching
                    // SetSuitableDefaults.
                    if (!settings.IsCA)
                    {
                        if (!String.IsNullOrEmpty(settings.ApplicationUri)) ostrm.WriteLine("-applicationUri {0}", settings.ApplicationUri);

                        // Comma-joined in list order, e.g. ['a', 'b'] gives 'a,b'; an empty list
                        // writes nothing.
                        if (settings.DomainNames != null && settings.DomainNames.Count > 0)
                        {
                            StringBuilder buffer = new StringBuilder();

                            for (int ii = 0; ii < settings.DomainNames.Count; ii++)
                            {
                                if (buffer.Length > 0)
                                {
                                    buffer.Append(",");
                                }

                                buffer.Append(settings.DomainNames[ii]);
                            }

                            ostrm.WriteLine("-domainNames {0}", buffer.ToString());
                        }
                    }

                    // The same 1601-based tick count as in CreateCertificate; MinValue omits the
                    // option.
                    if (settings.StartTime > DateTime.MinValue) ostrm.WriteLine("-startTime {0}", settings.StartTime.Ticks - new System.DateTime(1601, 1, 1).Ticks);
                    ostrm.WriteLine("-lifetimeInMonths {0}", settings.LifetimeInMonths);

                    // Only 0 is replaced by 256 here, so a setting of 128 is sent as 128, whereas
                    // CreateCertificate would send 256.
                    ushort hashSize = settings.HashSizeInBits;

                    if (hashSize == 0)
                    {
                        hashSize = 256;
                    }

                    ostrm.WriteLine("-hashSize {0}", hashSize);

                    // Already raised to at least 1024 and checked as a multiple of 1024 by
                    // SetSuitableDefaults.
                    ostrm.WriteLine("-keySize {0}", settings.KeySize);

                    // Written only when a password is set; the trace helper masks this line.
                    if (!String.IsNullOrEmpty(settings.PrivateKeyPassword))
                    {
                        ostrm.WriteLine("-password {0}", settings.PrivateKeyPassword);
                    }

                    if (settings.IsCA)
                    {
                        ostrm.WriteLine("-ca true");
                    }

                    // Exact, case-sensitive match, as in CreateCertificate.
                    if (settings.PrivateKeyFormat == "PEM")
                    {
                        ostrm.WriteLine("-pem true");
                    }

                    // The issuer's raw certificate and private key are embedded as ByteString
                    // text, with '-pemInput' describing the issuer key's format.
                    if (settings.Issuer != null)
                    {
                        ostrm.WriteLine("-issuerCertificate {0}", new ByteString(settings.Issuer.Certificate.GetRawData(false)));
                        ostrm.WriteLine("-issuerKeyFilePath {0}", new ByteString(settings.Issuer.PrivateKey));

                        if (!String.IsNullOrEmpty(settings.Issuer.PrivateKeyPassword))
                        {
                            ostrm.WriteLine("-issuerKeyPassword {0}", settings.Issuer.PrivateKeyPassword);
                        }

                        if (settings.Issuer.PrivateKeyFormat == "PEM")
                        {
                            ostrm.WriteLine("-pemInput true");
                        }
                    }

                    // The blank terminator line, then Close flushes the file before the utility
                    // reads it.
                    ostrm.WriteLine("");
                    ostrm.Close();

                    // Started hidden with no redirection; the utility learns the request file only
                    // from the quoted '-f' argument.
                    Process certificateGenerator = new Process();

                    certificateGenerator.StartInfo.UseShellExecute = false;
                    certificateGenerator.StartInfo.RedirectStandardOutput = false;
                    certificateGenerator.StartInfo.RedirectStandardError = false;
                    certificateGenerator.StartInfo.RedirectStandardInput = false;
                    certificateGenerator.StartInfo.CreateNoWindow = true;
                    certificateGenerator.StartInfo.FileName = executablePath.FullName;
                    certificateGenerator.StartInfo.Arguments = "-f \"" + tempFile + "\"";
                    certificateGenerator.StartInfo.WorkingDirectory = executablePath.DirectoryName;

                    // Logs the masked request before the process runs.
                    if (TraceBase<TraceStackModuleInfo>.IncludeData)
                    {
                        TraceCertificateGeneratorfile(executablePath, tempFile);
                    }

                    certificateGenerator.Start();
                    // Waits with no timeout; the exit code is not consulted.
                    certificateGenerator.WaitForExit();

                    string line = null;
                    string thumbprint = null;

                    // The utility's response replaces the request in this same file.
                    StreamReader istrm = new StreamReader(tempFile);

                    try
                    {
                        // check the responses.
                        while ((line = istrm.ReadLine()) != null)
                        {
                            if (!String.IsNullOrEmpty(line))
                            {
                                // A remaining '-cmd' line means the request was never processed.
                                if (line.StartsWith("-cmd"))
                                {
                                    throw new StatusException(StatusCodes.BadUnexpectedError, "Input file was not processed properly.");
                                }

                                if (line.StartsWith("-thumbprint"))
                                {
                                    // Keeps the trimmed text after '-thumbprint' and stops reading
                                    // at the first such line.
                                    thumbprint = line.Substring("-thumbprint".Length).Trim();
                                    break;
                                }

                                if (line.StartsWith("-error"))
                                {
                                    // The raw '-error' line becomes the StatusException message
                                    // and propagates unwrapped.
                                    throw new StatusException(StatusCodes.BadUnexpectedError, line);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Closed before the store lookup and before the finally deletes the file.
                        istrm.Close();
                    }

                    // Tries a private-key lookup with the caller's password first (null when none
                    // was set), then a plain thumbprint lookup, and throws BadUnexpectedError
                    // naming the store if both return null.
                    using (ICertificateStore store = provider.CreateCertificateStore(storePath, false, false))
                    {
                        ICertificate certificate = store.Find(null, thumbprint, true, settings.PrivateKeyPassword);

                        if (certificate == null)
                        {
                            // The fallback asks for the certificate by thumbprint without loading
                            // a private key.
                            certificate = store.Find(thumbprint, false);
                        }

                        if (certificate == null)
                        {
                            throw new StatusException(StatusCodes.BadUnexpectedError, "Could not find newly created certificate in the store: " + storePath);
                        }

                        // The store is disposed by the using block as the method returns.
                        return certificate;
                    }
                }
                finally
                {
                    // Always set here; delete errors are ignored so they cannot mask the result.
                    if (tempFile != null)
                    {
                        try
                        {
                            File.Delete(tempFile);
                        }
                        catch
                        {
                            // ignore errors.
                        }
                    }
                }
            }
            finally
            {
                if (TraceBase<TraceStackModuleInfo>.IncludeInterfaceCall)
                {
                    TraceBase<TraceStackModuleInfo>.InterfaceCall("<= CertificateFactory.CreateCertificate");
                }
            }
        }

        /// <summary>
        /// Revokes the specified certificate.
        /// </summary>
        public static void Revoke(ISecurityProvider securityProvider, string storePath, string thumbprint, string password, ICertificate certificate)
        {
            // Revokes certificate by having the utility sign the revocation with the private key
            // of the issuer whose thumbprint is given, found in the directory store at storePath;
            // password unlocks that issuer key. Success is the absence of '-cmd' and '-error'
            // lines in the response.
            if (storePath == null) throw new ArgumentNullException("storePath");
            if (thumbprint == null) throw new ArgumentNullException("thumbprint");
            if (certificate == null) throw new ArgumentNullException("certificate");

            FileInfo executablePath = GetCertificateGeneratorPath();

            // Fails before any store or temp file is touched when the utility file is absent.
            if (!executablePath.Exists)
            {
                throw new StatusException(StatusCodes.BadConfigurationError, "Cannnot find the Opc.Ua.CertificateGenerator utility: {0}", executablePath);
            }

            // Windows system stores are rejected because the issuer key has to be read below as a
            // file from a directory store.
            if (SecurityUtils.IsWindowStorePath(storePath))
            {
                throw new StatusException(StatusCodes.BadInvalidArgument, "Can only revoke certificates for issuers in a directory store.");
            }

            byte[] issuerKeyFile = null;

            // The store is opened with NoPrivateKeys off, since the issuer's private key file is
            // looked up below.
            using (ICertificateStore issuerStore = securityProvider.CreateCertificateStore(new CertificateStoreSettings { StorePath = storePath, NoPrivateKeys = false }))
            {
                // Replaces the caller's path with the store's own StorePath value, which is what
                // the utility receives.
                storePath = issuerStore.StorePath;

                // check if the certificate is in the issuers store.
                if (issuerStore.Find(thumbprint, false) == null)
                {
                    // The issuer certificate itself must be in the store, not only its key.
                    throw new StatusException(StatusCodes.BadInvalidArgument, "Cannot find issuer certificate.");
                }

                // check for issuer private key.
                string privateKeyFilePath = issuerStore.GetPrivateKeyFilePath(thumbprint);

                // A null path means the store has no key file for this thumbprint, and a
                // revocation cannot be signed without one.
                if (privateKeyFilePath == null)
                {
                    throw new StatusException(StatusCodes.BadInvalidArgument, "Cannot find issuer private key.");
                }

                // The whole key file is read into memory and later sent inline, not by path.
                issuerKeyFile = File.ReadAllBytes(privateKeyFilePath);
            }

            // write request file.
            string tempFile = GetTempFile();

            // Covers writing, running and reading so the temp file holding the issuer key is
            // always deleted.
            try
            {
                // write input file to issue certificate.
                StreamWriter ostrm = new StreamWriter(tempFile);
                // Despite their names, '-publicKeyFilePath' carries the raw bytes of the
                // certificate being revoked and '-issuerKeyFilePath' the issuer key bytes, both as
                // ByteString text.
                ostrm.WriteLine("-cmd revoke");
                ostrm.WriteLine("-storePath {0}", storePath);
                ostrm.WriteLine("-publicKeyFilePath {0}", new ByteString(certificate.GetRawData(false)));
                ostrm.WriteLine("-issuerKeyFilePath {0}", new ByteString(issuerKeyFile));

                // The issuer key password is written only when one is given.
                if (!String.IsNullOrEmpty(password))
                {
                    ostrm.WriteLine("-issuerKeyPassword {0}", password);
                }

                // A blank line ends the request, and Close flushes it before the process starts.
                ostrm.WriteLine("");
                ostrm.Close();

                Process certificateGenerator = new Process();

                certificateGenerator.StartInfo.UseShellExecute = false;
                certificateGenerator.StartInfo.RedirectStandardOutput = false;
                certificateGenerator.StartInfo.RedirectStandardError = false;
                certificateGenerator.StartInfo.RedirectStandardInput = false;
                certificateGenerator.StartInfo.CreateNoWindow = true;
                certificateGenerator.StartInfo.FileName = executablePath.FullName;
                certificateGenerator.StartInfo.Arguments = "-f \"" + tempFile + "\"";
                certificateGenerator.StartInfo.WorkingDirectory = executablePath.DirectoryName;

                if (TraceBase<TraceStackModuleInfo>.IncludeData)
                {
                    TraceCertificateGeneratorfile(executablePath, tempFile);
                }

                certificateGenerator.Start();
                // Waits without a timeout; the outcome is read only from the file.
                certificateGenerator.WaitForExit();

                string line = null;

                // Reads back the rewritten temp file.
                StreamReader istrm = new StreamReader(tempFile);

                try
                {
                    // check the responses.
                    while ((line = istrm.ReadLine()) != null)
                    {
                        // Revocation returns nothing, so only '-cmd' (unprocessed request) and
                        // '-error' lines matter; a response with neither counts as success.
                        if (!String.IsNullOrEmpty(line))
                        {
                            if (line.StartsWith("-cmd"))
                            {
                                throw new StatusException(StatusCodes.BadUnexpectedError, "Input file was not processed properly.");
                            }

                            if (line.StartsWith("-error"))
                            {
                                throw new StatusException(StatusCodes.BadUnexpectedError, line);
                            }
                        }
                    }
                }
                finally
                {
                    // Closed before the finally deletes the file.
                    istrm.Close();
                }
            }
            finally
            {
                // Delete errors are swallowed.
                if (tempFile != null)
                {
                    try
                    {
                        File.Delete(tempFile);
                    }
                    catch
                    {
                        // ignore errors.
                    }
                }
            }
        }

        /// <summary>
        /// Converts a certificate to a new format/password.
        /// </summary>
        public static CertificateKeyPair Convert(CertificateKeyPair input, string newPassword, string newKeyFormat)
        {
            // Re-encodes a certificate and private key pair with a new password and key format by
            // a round trip through the utility. The returned pair carries newPassword and
            // newKeyFormat as given, plus whatever certificate and key lines the utility wrote.
            if (input == null) throw new ArgumentNullException("input");

            FileInfo executablePath = GetCertificateGeneratorPath();

            if (!executablePath.Exists)
            {
                throw new StatusException(StatusCodes.BadConfigurationError, "Cannnot find the Opc.Ua.CertificateGenerator utility: {0}", executablePath);
            }

            // write request file.
            string tempFile = GetTempFile();

            try
            {
                // write input file to issue certificate.
                StreamWriter ostrm = new StreamWriter(tempFile);
                ostrm.WriteLine("-cmd convert");
                // Both the certificate and the current key go inline as ByteString text under the
                // path-named options.
                ostrm.WriteLine("-publicKeyFilePath {0}", new ByteString(input.Certificate.GetRawData(false)));
                ostrm.WriteLine("-privateKeyFilePath {0}", new ByteString(input.PrivateKey));

                if (!String.IsNullOrEmpty(input.PrivateKeyPassword))
                {
                    // The current password uses '-privateKeyPassword', while the new one below
                    // uses '-password'.
                    ostrm.WriteLine("-privateKeyPassword {0}", input.PrivateKeyPassword);
                }

                // Always written: a bool formats as 'True' or 'False', so a non-PEM input sends
                // '-pemInput False'.
                ostrm.WriteLine("-pemInput {0}", input.PrivateKeyFormat == "PEM");

                // Any value other than an exact 'PEM' writes no '-pem' line.
                if (newKeyFormat == "PEM")
                {
                    ostrm.WriteLine("-pem true");
                }

                if (!String.IsNullOrEmpty(newPassword))
                {
                    // Built by concatenation rather than a format string, but it gives the same
                    // '-password value' line shape.
                    ostrm.WriteLine("-password " + newPassword);
                }

                ostrm.WriteLine("");
                ostrm.Close();

                Process certificateGenerator = new Process();

                certificateGenerator.StartInfo.UseShellExecute = false;
                certificateGenerator.StartInfo.RedirectStandardOutput = false;
                certificateGenerator.StartInfo.RedirectStandardError = false;
                certificateGenerator.StartInfo.RedirectStandardInput = false;
                certificateGenerator.StartInfo.CreateNoWindow = true;
                certificateGenerator.StartInfo.FileName = executablePath.FullName;
                certificateGenerator.StartInfo.Arguments = "-f \"" + tempFile + "\"";
                certificateGenerator.StartInfo.WorkingDirectory = executablePath.DirectoryName;

                if (TraceBase<TraceStackModuleInfo>.IncludeData)
                {
                    TraceCertificateGeneratorfile(executablePath, tempFile);
                }

                certificateGenerator.Start();
                certificateGenerator.WaitForExit();

                string line = null;

                // The using block closes the reader before the finally deletes the file.
                using (StreamReader istrm = new StreamReader(tempFile))
                {
                    // The output is created before parsing, so the new password and format are set
                    // even if the utility returns no key lines; in that case Certificate and
                    // PrivateKey are never assigned.
                    CertificateKeyPair output = new CertificateKeyPair();
                    output.PrivateKeyPassword = newPassword;
                    output.PrivateKeyFormat = newKeyFormat;

                    // check the responses.
                    while ((line = istrm.ReadLine()) != null)
                    {
                        if (!String.IsNullOrEmpty(line))
                        {
                            if (line.StartsWith("-cmd"))
                            {
                                throw new StatusException(StatusCodes.BadUnexpectedError, "Input file was not processed properly.");
                            }

                            if (line.StartsWith("-error"))
                            {
                                throw new StatusException(StatusCodes.BadUnexpectedError, line);
                            }

                            // Parses the certificate bytes from ByteString text and loads them;
                            // continue moves to the next line, so the certificate and key lines
                            // are collected in either order.
                            if (line.StartsWith("-publicKeyFilePath"))
                            {
                                ByteString buffer = ByteString.Parse(line.Substring("-publicKeyFilePath".Length).Trim());
                                output.Certificate = SecurityUtils.LoadCertificate((byte[])buffer, false);
                                continue;
                            }

                            if (line.StartsWith("-privateKeyFilePath"))
                            {
                                // The key bytes are stored as returned, in whatever encoding the
                                // utility produced for the requested format.
                                output.PrivateKey = (byte[])ByteString.Parse(line.Substring("-privateKeyFilePath".Length).Trim());
                                continue;
                            }
                        }
                    }

                    // Returned only after the whole file has been read; a '-cmd' or '-error' line
                    // anywhere aborts instead.
                    return output;
                }
            }
            finally
            {
                if (tempFile != null)
                {
                    try
                    {
                        File.Delete(tempFile);
                    }
                    catch
                    {
                        // ignore errors.
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the certificate that belongs to an existing private key.
        /// </summary>
        public static ICertificate Replace(ICertificate newCertificate, ICertificate existingCertificate)
        {
            // Produces a certificate that pairs newCertificate with the private key of
            // existingCertificate. It exports the existing certificate and key as PKCS#12 and lets
            // the utility swap in the new certificate, then loads the resulting PKCS#12.
            if (newCertificate == null) throw new ArgumentNullException("newCertificate");
            if (existingCertificate == null) throw new ArgumentNullException("existingCertificate");

            FileInfo executablePath = GetCertificateGeneratorPath();

            if (!executablePath.Exists)
            {
                throw new StatusException(StatusCodes.BadConfigurationError, "Cannnot find the Opc.Ua.CertificateGenerator utility: {0}", executablePath);
            }

            // The PKCS#12 export below is only useful when it includes a key, so a certificate
            // without one is rejected first.
            if (!existingCertificate.HasPrivateKey)
            {
                throw new StatusException(StatusCodes.BadInvalidArgument, "Existing certificate must have a PrivateKey.");
            }

            // write request file.
            string tempFile = GetTempFile();

            try
            {
                // write input file to issue certificate.
                StreamWriter ostrm = new StreamWriter(tempFile);

                ostrm.WriteLine("-cmd replace");
                ostrm.WriteLine("-publicKeyFilePath {0}", new ByteString(newCertificate.GetRawData(false)));
                // Exported without a password argument, then embedded as ByteString text inside
                // the owner-only temp file.
                ostrm.WriteLine("-privateKeyFilePath {0}", new ByteString(existingCertificate.InternalCertificate.Export(X509ContentType.Pkcs12)));
                ostrm.WriteLine("");
                ostrm.Close();

                Process certificateGenerator = new Process();

                certificateGenerator.StartInfo.UseShellExecute = false;
                certificateGenerator.StartInfo.RedirectStandardOutput = false;
                certificateGenerator.StartInfo.RedirectStandardError = false;
                certificateGenerator.StartInfo.RedirectStandardInput = false;
                certificateGenerator.StartInfo.CreateNoWindow = true;
                certificateGenerator.StartInfo.FileName = executablePath.FullName;
                certificateGenerator.StartInfo.Arguments = "-f \"" + tempFile + "\"";
                certificateGenerator.StartInfo.WorkingDirectory = executablePath.DirectoryName;

                if (TraceBase<TraceStackModuleInfo>.IncludeData)
                {
                    TraceCertificateGeneratorfile(executablePath, tempFile);
                }

                certificateGenerator.Start();
                certificateGenerator.WaitForExit();

                string line = null;

                // Read under using so the file is closed before the finally deletes it.
                using (StreamReader istrm = new StreamReader(tempFile))
                {
                    // check the responses.
                    while ((line = istrm.ReadLine()) != null)
                    {
                        if (!String.IsNullOrEmpty(line))
                        {
                            if (line.StartsWith("-cmd"))
                            {
                                throw new StatusException(StatusCodes.BadUnexpectedError, "Input file was not processed properly.");
                            }

                            if (line.StartsWith("-error"))
                            {
                                throw new StatusException(StatusCodes.BadUnexpectedError, line);
                            }

                            // The first '-privateKeyFilePath' line holds the combined result; its
                            // bytes are loaded with an empty password and returned at once.
                            if (line.StartsWith("-privateKeyFilePath"))
                            {
                                ByteString buffer = ByteString.Parse(line.Substring("-privateKeyFilePath".Length).Trim());
                                return new Certificate((byte[])buffer, String.Empty);
                            }
                        }
                    }
                }

                // Reached when the response has neither an error nor a key line.
                throw new StatusException(StatusCodes.BadUnexpectedError, "Input file was not processed properly.");
            }
            finally
            {
                if (tempFile != null)
                {
                    try
                    {
                        File.Delete(tempFile);
                    }
                    catch
                    {
                        // ignore errors.
                    }
                }
            }
        }

        /// <summary>
        /// Signs a request.
        /// </summary>
        public static ICertificate Sign(byte[] certificateRequest, CertificateKeyPair issuer, SignCertificateSettings settings)
        {
            // Has the utility sign certificateRequest with the issuer's private key and returns
            // the issued certificate. A null settings argument is replaced by a new
            // SignCertificateSettings with its default values.
            if (certificateRequest == null) throw new ArgumentNullException("certificateRequest");
            if (issuer == null) throw new ArgumentNullException("issuer");

            if (settings == null)
            {
                settings = new SignCertificateSettings();
            }

            FileInfo executablePath = GetCertificateGeneratorPath();

            if (!executablePath.Exists)
            {
                throw new StatusException(StatusCodes.BadConfigurationError, "Cannnot find the Opc.Ua.CertificateGenerator utility: {0}", executablePath);
            }


            // Converts a caller-supplied subject to '/' separators and writes it back into
            // settings; SetSuitableDefaults is not run on this path, so empty fields simply omit
            // their options.
            settings.SubjectName = SecurityUtils.ChangeSubjectNameDelimiter(settings.SubjectName, '/');

            // write request file.
            string tempFile = GetTempFile();

            try
            {
                // write input file to issue certificate.
                StreamWriter ostrm = new StreamWriter(tempFile);
                // '-cmd process' marks a signing request; this line is also what reveals an
                // unprocessed file.
                ostrm.WriteLine("-cmd process");
                // The request and the issuer key go inline as ByteString text.
                ostrm.WriteLine("-requestFilePath {0}", new ByteString(certificateRequest));
                ostrm.WriteLine("-issuerKeyFilePath {0}", new ByteString(issuer.PrivateKey));

                // The issuer key password is written only when present.
                if (!String.IsNullOrEmpty(issuer.PrivateKeyPassword))
                {
                    ostrm.WriteLine("-issuerKeyPassword {0}", issuer.PrivateKeyPassword);
                }

                if (!String.IsNullOrEmpty(settings.SubjectName)) ostrm.WriteLine("-subjectName {0}", settings.SubjectName);
                if (!String.IsNullOrEmpty(settings.ApplicationUri)) ostrm.WriteLine("-applicationUri {0}", settings.ApplicationUri);

                // Comma-joined domain names, e.g. ['a', 'b'] gives '-domainNames a,b'.
                if (settings.DomainNames != null && settings.DomainNames.Count > 0)
                {
                    StringBuilder buffer = new StringBuilder();

                    for (int ii = 0; ii < settings.DomainNames.Count; ii++)
                    {
                        if (buffer.Length > 0)
                        {
                            buffer.Append(",");
                        }

                        buffer.Append(settings.DomainNames[ii]);
                    }

                    ostrm.WriteLine("-domainNames {0}", buffer.ToString());
                }

                // The same 1601-based tick conversion as for issuing; MinValue omits it.
                if (settings.StartTime > DateTime.MinValue) ostrm.WriteLine("-startTime {0}", settings.StartTime.Ticks - new System.DateTime(1601, 1, 1).Ticks);
                // Sent as is: there is no minimum of one month on this path.
                ostrm.WriteLine("-lifetimeInMonths {0}", settings.LifetimeInMonths);
                // 0 becomes 256; any other value is sent unchanged, e.g. 384 stays 384.
                ostrm.WriteLine("-hashSize {0}", settings.HashSizeInBits == 0 ? 256 : settings.HashSizeInBits);

                ostrm.WriteLine("");
                ostrm.Close();

                Process certificateGenerator = new Process();

                certificateGenerator.StartInfo.UseShellExecute = false;
                certificateGenerator.StartInfo.RedirectStandardOutput = false;
                certificateGenerator.StartInfo.RedirectStandardError = false;
                certificateGenerator.StartInfo.RedirectStandardInput = false;
                certificateGenerator.StartInfo.CreateNoWindow = true;
                certificateGenerator.StartInfo.FileName = executablePath.FullName;
                certificateGenerator.StartInfo.Arguments = "-f \"" + tempFile + "\"";
                certificateGenerator.StartInfo.WorkingDirectory = executablePath.DirectoryName;

                if (TraceBase<TraceStackModuleInfo>.IncludeData)
                {
                    TraceCertificateGeneratorfile(executablePath, tempFile);
                }

                certificateGenerator.Start();
                certificateGenerator.WaitForExit();

                string line = null;

                // Read under using so the reader is closed before the file is deleted.
                using (StreamReader istrm = new StreamReader(tempFile))
                {
                    // check the responses.
                    while ((line = istrm.ReadLine()) != null)
                    {
                        if (!String.IsNullOrEmpty(line))
                        {
                            if (line.StartsWith("-cmd"))
                            {
                                throw new StatusException(StatusCodes.BadUnexpectedError, "Input file was not processed properly.");
                            }

                            if (line.StartsWith("-error"))
                            {
                                throw new StatusException(StatusCodes.BadUnexpectedError, line);
                            }

                            // The first '-publicKeyFilePath' line is the issued certificate; a
                            // Certificate is built from its bytes with true as the second argument
                            // and returned at once.
                            if (line.StartsWith("-publicKeyFilePath"))
                            {
                                ByteString buffer = ByteString.Parse(line.Substring("-publicKeyFilePath".Length).Trim());
                                return new Certificate((byte[])buffer, true);
                            }
                        }
                    }

                    // No certificate line and no error means the response cannot be used.
                    throw new StatusException(StatusCodes.BadUnexpectedError, "Invalid response produced by the CertificateGenerator.");
                }
            }
            finally
            {
                if (tempFile != null)
                {
                    try
                    {
                        File.Delete(tempFile);
                    }
                    catch
                    {
                        // ignore errors.
                    }
                }
            }
        }

        /// <summary>
        /// Creates a certificate request that can be sent to the CertificateAuthority.
        /// </summary>
        public byte[] CreateCertificateRequest(CertificateKeyPair requestor, CreateRequestSettings settings)
        {
            // Instance wrapper so a factory object can build requests; all the work is in the
            // static CreateRequest.
            return CreateRequest(requestor, settings);
        }

        /// <summary>
        /// Creates a certificate request that can be sent to the CertificateAuthority.
        /// </summary>
        public static byte[] CreateRequest(CertificateKeyPair requestor, CreateRequestSettings settings)
        {
            // Builds a signing request for requestor's certificate, signed with its private key,
            // and returns the request bytes the utility writes back. A null settings argument
            // falls back to a new CreateRequestSettings.
            if (requestor == null) throw new ArgumentNullException("requestor");

            if (settings == null)
            {
                // The default settings leave every optional field empty, so the matching options
                // are omitted below.
                settings = new CreateRequestSettings();
            }

            FileInfo executablePath = GetCertificateGeneratorPath();

            if (!executablePath.Exists)
            {
                throw new StatusException(StatusCodes.BadConfigurationError, "Cannnot find the Opc.Ua.CertificateGenerator utility: {0}", executablePath);
            }

            // Rejects a missing or empty key before any temp file exists, since the request has to
            // be signed with it.
            if (requestor.PrivateKey == null || requestor.PrivateKey.Length == 0)
            {
                throw new StatusException(StatusCodes.BadInvalidArgument, "A private key is required to create a signing request.");
            }

            // Normalises the subject to '/' separators and stores it back into settings.
            settings.SubjectName = SecurityUtils.ChangeSubjectNameDelimiter(settings.SubjectName, '/');

            // write request file.
            string tempFile = GetTempFile();

            try
            {
                // write input file to issue certificate.
                StreamWriter ostrm = new StreamWriter(tempFile);
                ostrm.WriteLine("-cmd request");
                // The requestor's certificate and private key go inline as ByteString text.
                ostrm.WriteLine("-publicKeyFilePath {0}", new ByteString(requestor.Certificate.GetRawData(false)));
                ostrm.WriteLine("-privateKeyFilePath {0}", new ByteString(requestor.PrivateKey));

                // '-pemInput' tells the utility the key bytes are PEM; an exact, case-sensitive
                // match is required.
                if (requestor.PrivateKeyFormat == "PEM")
                {
                    ostrm.WriteLine("-pemInput true");
                }

                // The key password uses '-privateKeyPassword', as Convert does for an input key.
                if (!String.IsNullOrEmpty(requestor.PrivateKeyPassword))
                {
                    ostrm.WriteLine("-privateKeyPassword {0}", requestor.PrivateKeyPassword);
                }

                if (!String.IsNullOrEmpty(settings.SubjectName))
                {
                    ostrm.WriteLine("-subjectName {0}", settings.SubjectName);
                }

                if (!String.IsNullOrEmpty(settings.ApplicationUri))
                {
                    ostrm.WriteLine("-applicationUri {0}", settings.ApplicationUri);
                }

                if (settings.DomainNames != null && settings.DomainNames.Count > 0)
                {
                    StringBuilder buffer = new StringBuilder();

                    for (int ii = 0; ii < settings.DomainNames.Count; ii++)
                    {
                        if (buffer.Length > 0)
                        {
                            buffer.Append(",");
                        }

                        buffer.Append(settings.DomainNames[ii]);
                    }

                    ostrm.WriteLine("-domainNames {0}", buffer.ToString());
                }

                // 0 becomes 256; other values pass through unchanged.
                ostrm.WriteLine("-hashSize {0}", settings.HashSizeInBits == 0 ? 256 : settings.HashSizeInBits);

                ostrm.WriteLine("");
                ostrm.Close();

                Process certificateGenerator = new Process();

                certificateGenerator.StartInfo.UseShellExecute = false;
                certificateGenerator.StartInfo.RedirectStandardOutput = false;
                certificateGenerator.StartInfo.RedirectStandardError = false;
                certificateGenerator.StartInfo.RedirectStandardInput = false;
                certificateGenerator.StartInfo.CreateNoWindow = true;
                certificateGenerator.StartInfo.FileName = executablePath.FullName;
                certificateGenerator.StartInfo.Arguments = "-f \"" + tempFile + "\"";
                certificateGenerator.StartInfo.WorkingDirectory = executablePath.DirectoryName;

                if (TraceBase<TraceStackModuleInfo>.IncludeData)
                {
                    TraceCertificateGeneratorfile(executablePath, tempFile);
                }

                certificateGenerator.Start();
                certificateGenerator.WaitForExit();

                string line = null;

                using (StreamReader istrm = new StreamReader(tempFile))
                {
                    // check the responses.
                    while ((line = istrm.ReadLine()) != null)
                    {
                        if (!String.IsNullOrEmpty(line))
                        {
                            if (line.StartsWith("-cmd"))
                            {
                                throw new StatusException(StatusCodes.BadUnexpectedError, "Input file was not processed properly.");
                            }

                            if (line.StartsWith("-error"))
                            {
                                throw new StatusException(StatusCodes.BadUnexpectedError, line);
                            }

                            // The first '-requestFilePath' line holds the request, returned as raw
                            // bytes.
                            if (line.StartsWith("-requestFilePath"))
                            {
                                ByteString buffer = ByteString.Parse(line.Substring("-requestFilePath".Length).Trim());
                                return (byte[])buffer;
                            }
                        }
                    }

                    // No request line and no error means the utility gave no usable result.
                    throw new StatusException(StatusCodes.BadUnexpectedError, "Invalid response produced by the CertificateGenerator.");
                }
            }
            finally
            {
                if (tempFile != null)
                {
                    try
                    {
                        File.Delete(tempFile);
                    }
                    catch
                    {
                        // ignore errors.
                    }
                }
            }
        }

        /// <summary>
        /// Finds the path to the certificate generator utility.
        /// </summary>
        private static FileInfo GetCertificateGeneratorPath()
        {
            // The start folder is the configured CertificateGeneratorPath, treated as a directory,
            // or else the folder of the assembly that defines NodeId. The search tries that
            // folder's executable first, then the Bin subfolder of the folder and of each ancestor
            // up to the root.
            string startDirectoryPath = CertificateGeneratorPath;

            // use the current assembly path.
            if (String.IsNullOrEmpty(startDirectoryPath))
            {
                // Location is the assembly file, so its directory becomes the start folder.
                FileInfo location = new FileInfo(PlatformUtils.GetAssembly(typeof(NodeId)).Location);
                startDirectoryPath = location.Directory.FullName;
            }

            DirectoryInfo parent = new DirectoryInfo(startDirectoryPath);

            // The message shows the configured value, which is null or empty when the assembly
            // folder was used instead.
            if (!parent.Exists)
            {
                throw new StatusException(StatusCodes.BadConfigurationError, "Cannot find the path to the CertificateGenerator utility. Please check your configuration. CertificateGeneratorPath={0}", CertificateGeneratorPath);
            }

            // FullName makes a relative value absolute against the current directory, e.g.
            // '.\tools' becomes '<current dir>\tools'.
            startDirectoryPath = parent.FullName;

            // look for the utility in the start folder.
            string filePath = FilePathUtils.GetAbsoluteFilePath(startDirectoryPath + "\\Opc.Ua.CertificateGenerator.exe", new FilePathSettings { SuppressExceptions = true });

            // A null result is treated as not found, and the search moves on to the Bin folders.
            if (filePath != null)
            {
                return new FileInfo(filePath);
            }

            // look for the utility in the Bin folder of the parent folders.
            while (parent != null)
            {
                // The first pass tests the start folder's own Bin subfolder and then each
                // parent's, e.g. C:\A\B checks C:\A\B\Bin, C:\A\Bin and then C:\Bin.
                filePath = FilePathUtils.GetAbsoluteFilePath(parent.FullName + "\\Bin\\Opc.Ua.CertificateGenerator.exe", new FilePathSettings { SuppressExceptions = true });

                if (filePath != null)
                {
                    return new FileInfo(filePath);
                }

                // Parent is null at the root, which ends the walk.
                parent = parent.Parent;
            }

            string path = CertificateGeneratorPath;

            // When nothing is found but a path was configured, a FileInfo for that configured
            // value is returned without checking it; callers that test Exists then report it as
            // missing.
            if (!String.IsNullOrEmpty(path))
            {
                return new FileInfo(path);
            }

            // Reached only when no path is configured; the message names the assembly folder that
            // was searched.
            FileInfo location2 = new FileInfo(PlatformUtils.GetAssembly(typeof(NodeId)).Location);

            throw new StatusException(StatusCodes.BadConfigurationError, "Cannot find the CertificateGenerator utility in {0}. Please check your configuration.", location2.Directory.FullName);
        }

        /// <summary>
        /// Normalises CreateCertificateSettings in place before a request is written. It sets key
        /// size and lifetime minimums and derives a common name from the subject if needed, then
        /// sanitises that name. For non-CA certificates it builds and validates a default
        /// application URI, and it fills in a default subject. Invalid combinations throw before
        /// any temp file is created.
        /// </summary>
        private static void SetSuitableDefaults(CreateCertificateSettings settings)
        {
            // 0 or 512 become 1024; larger values must be multiples of 1024, so 2048 passes while
            // 1536 throws an ArgumentNullException named keySize.
            if (settings.KeySize < 1024) settings.KeySize = 1024;
            if (settings.KeySize % 1024 != 0) throw new ArgumentNullException("keySize", "PublicKeyAlgorithm must be a multiple of 1024.");
            // Zero or negative lifetimes become one month.
            if (settings.LifetimeInMonths < 1) settings.LifetimeInMonths = 1;

            List<string> names = null;

            if (!String.IsNullOrEmpty(settings.SubjectName))
            {
                // The subject is split into its components only when present; otherwise names
                // stays null.
                names = SecurityUtils.ParseDistinguishedName(settings.SubjectName);
            }

            // A caller-supplied CommonName takes precedence over any CN in the subject.
            if (String.IsNullOrEmpty(settings.CommonName))
            {
                if (names == null || names.Count == 0)
                {
                    // Thrown when there is neither a common name nor a subject that parses into at
                    // least one component.
                    throw new ArgumentNullException("applicationName", "Must specify a applicationName or a subjectName.");
                }

                for (int ii = 0; ii < names.Count; ii++)
                {
                    // Takes the first component starting exactly with 'CN=' (case-sensitive, no
                    // leading space), e.g. 'CN= Pump Server' gives 'Pump Server' after trimming.
                    if (names[ii].StartsWith("CN="))
                    {
                        settings.CommonName = names[ii].Substring(3).Trim();
                        break;
                    }
                }
            }

            StringBuilder buffer = new StringBuilder();

            for (int ii = 0; ii < settings.CommonName.Length; ii++)
            {
                char ch = settings.CommonName[ii];

                if (Char.IsControl(ch) || ch == '/' || ch == ',' || ch == ';')
                {
                    ch = '+';
                }

                buffer.Append(ch);
            }

            settings.CommonName = buffer.ToString();

            // CA certificates skip the application URI entirely, both default and validation.
            if (!settings.IsCA)
            {
                if (String.IsNullOrEmpty(settings.ApplicationUri))
                {
                    StringBuilder uri = new StringBuilder();
                    uri.Append("urn:");

                    if (settings.DomainNames != null && settings.DomainNames.Count > 0)
                    {
                        uri.Append(settings.DomainNames[0]);
                    }
                    else
                    {
                        uri.Append("localhost");
                    }

                    uri.Append(":");

                    for (int ii = 0; ii < settings.CommonName.Length; ii++)
                    {
                        char ch = settings.CommonName[ii];

                        if (Char.IsWhiteSpace(ch) || ch == '+')
                        {
                            ch = '_';
                        }

                        uri.Append(ch);
                    }

                    settings.ApplicationUri = uri.ToString();
                }

                // Supplied and generated URIs must both be well-formed absolute URIs; e.g. a first
                // domain name containing a space makes the generated one fail here.
                if (!Uri.IsWellFormedUriString(settings.ApplicationUri, UriKind.Absolute))
                {
                    throw new ArgumentNullException("applicationUri", "Must specify a valid URL.");
                }
            }

            // The default subject is built from the already sanitised common name, so it contains
            // no '/' to clash with the delimiter.
            if (String.IsNullOrEmpty(settings.SubjectName))
            {
                settings.SubjectName = String.Format(CultureInfo.InvariantCulture, "CN={0}", settings.CommonName);

                if (settings.DomainNames != null && settings.DomainNames.Count > 0)
                {
                    settings.SubjectName = String.Format(CultureInfo.InvariantCulture, "{0}/DC={1}", settings.SubjectName, settings.DomainNames[0]);
                }
            }
        }
        #endregion
    }
}
