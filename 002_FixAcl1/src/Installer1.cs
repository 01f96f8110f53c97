/*
 * Runs as an installer step during installation and grants the built-in Users group Write access
 * to the folder passed in the "folder" parameter, covering the folder itself, files and subfolders
 * below it. Before and after the change, the folder's access rules are written in SDDL form to
 * install.log in the temp directory, along with any error message. Commit, Rollback and Uninstall
 * only defer to the base installer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.ComponentModel;
using System.Configuration;
using System.Configuration.Install;

using System.IO;

using System.Security.AccessControl;

using System.Security.Principal;
using System.Security.Permissions;

namespace FixAcl
{
    [RunInstaller(true)]
    public partial class Installer1 : System.Configuration.Install.Installer
    {
        public Installer1()
        {
            InitializeComponent();
        }

        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public override void Install(IDictionary stateSaver)
        {
            StreamWriter wt = null;
            try
            {
                // Opening the log by path replaces any log left by an earlier run.
                wt = new StreamWriter(Path.Combine(Path.GetTempPath(), "install.log"));

                string folder = Context.Parameters["folder"];
                wt.WriteLine("folder=" + folder);
                SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                // ObjectInherit with InheritOnly makes this rule reach files below the folder but
                // not the folder itself.
                FileSystemAccessRule filesRule = new FileSystemAccessRule(sid, FileSystemRights.Write, InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
                // No inheritance flags, so this rule covers the folder alone.
                FileSystemAccessRule thisFolderRule = new FileSystemAccessRule(sid, FileSystemRights.Write, InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow);
                // ContainerInherit with InheritOnly reaches subfolders but not the folder itself.
                FileSystemAccessRule subFoldersRule = new FileSystemAccessRule(sid, FileSystemRights.Write, InheritanceFlags.ContainerInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);

                // A missing parameter or folder leaves the rules untouched and installation
                // carries on.
                if ((!String.IsNullOrEmpty(folder)) && (Directory.Exists(folder)))
                {
                    DirectorySecurity fsecurity = Directory.GetAccessControl(folder);
                    wt.WriteLine("Before: fsecurity=" + fsecurity.GetSecurityDescriptorSddlForm(AccessControlSections.Access));
                    // Removes every explicit allow and deny rule for Users in this copy, so only
                    // the three new rules remain for that group.
                    fsecurity.PurgeAccessRules(sid);
                    fsecurity.AddAccessRule(filesRule);
                    fsecurity.AddAccessRule(thisFolderRule);
                    fsecurity.AddAccessRule(subFoldersRule);
                    wt.WriteLine("After: fsecurity=" + fsecurity.GetSecurityDescriptorSddlForm(AccessControlSections.Access));
                    // Nothing changes on disk until this call, so the "After" log line shows the
                    // intended rules even if it throws.
                    Directory.SetAccessControl(folder, fsecurity);
                }
            }
            catch (Exception x)
            {
                // wt stays null when the log file could not be opened.
                if (wt != null)
                {
                    wt.WriteLine("Error: " + x.Message);
                }
            }
            finally
            {
                if (wt != null)
                {
                    // Errors from closing the log are ignored so base.Install is still reached.
                    try
                    {
                        wt.Close();
                    }
                    catch
                    {

                    }
                }
            }
            // Reached whether or not the folder's rules were changed, because errors above are
            // only logged.
            base.Install(stateSaver);
        }

        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
        }
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
        }
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
        }
    }
}
