namespace FixAcl
{
    public partial class Installer1 : System.Configuration.Install.Installer
    {
        // INSTALLER1 overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // Required by the Component Designer
        private System.ComponentModel.IContainer components = null;

        // NOTE: The following procedure is required by the Component Designer
        // It can be modified using the Component Designer.
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
