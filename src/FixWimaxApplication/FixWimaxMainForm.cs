using System;
using System.Windows.Forms;
using Agilent.Sa.SystemBase;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.FixWimaxApplication
{
    /// Main form of the application.  No need to modify this class.
    internal class FixWimaxMainForm : ApplicationFormBase
    {
        #region Constructor
        /// Constructor.
        public FixWimaxMainForm()
        {
            InitializeComponent();
        }
        #endregion             

        #region Overridden ApplicationFormBase Methods

        /// Overridden OnLoad to do additional initialization
        /// Event arguments.
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs before Start, so the base class's load handling comes ahead of
            // starting the app.
            base.OnLoad(e);
            Start<FixWimaxApplication>("FixWimax");         
        }

        /// Creates the display object.
        protected override void CreateView()
        {
            // initialize the look of this app (appearance and which features are visible).
            _theAppView = new FixWimaxAppDisplay(InstrumentStyle.Scpi, _theApp);
        }
        #endregion

        #region Windows Form Designer generated code

        /// Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// Clean up any resources being used.
        /// True if disposing normally.
        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal, not on the finalizer path where
            // disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base cleanup runs in every case, including when components is null.
            base.Dispose(disposing);
        }

        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            // Set autoscaling.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "FixWimaxMainForm";
        }
        #endregion
    }
}
