namespace VelneRen.Client
{
    partial class VelneRenViewItemUserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VelneRenViewItemUserControl));
            this.contextMenuStripcopy = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelName = new System.Windows.Forms.Label();
            this.panelTop = new System.Windows.Forms.Panel();
            this.timerHideToolBarBottom = new System.Windows.Forms.Timer(this.components);
            this.timerHideEvviviaOptions = new System.Windows.Forms.Timer(this.components);
            this.timerHideCameraMountPanel = new System.Windows.Forms.Timer(this.components);
            this.timerHideViewTypePanel = new System.Windows.Forms.Timer(this.components);
            this.timerFPS = new System.Windows.Forms.Timer(this.components);
            this.labelFPSAverage = new System.Windows.Forms.Label();
            this.labelDewarpMethod = new System.Windows.Forms.Label();
            this.labelErrorMessage = new System.Windows.Forms.Label();
            this.ToolBarBottom = new GradientPanel();
            this.labelCameraName = new System.Windows.Forms.Label();
            this.labelElnenixEvviviaBranding = new System.Windows.Forms.Label();
            this.buttonAboutVelneRenPlugin = new System.Windows.Forms.Button();
            this.buttonLogoOnly = new System.Windows.Forms.Button();
            this.buttonOptions = new System.Windows.Forms.Button();
            this.buttonSelectCamera = new System.Windows.Forms.Button();
            this.panelViewType = new GradientPanel();
            this.pictureboxSetViewPanoramaNarrowCheck = new System.Windows.Forms.PictureBox();
            this.pictureboxSetViewVCamCheck = new System.Windows.Forms.PictureBox();
            this.pictureboxSetViewPanoramaWideCheck = new System.Windows.Forms.PictureBox();
            this.pictureboxSetViewFisheyeCheck = new System.Windows.Forms.PictureBox();
            this.buttonSetViewFisheye = new System.Windows.Forms.Button();
            this.pictureboxSetViewPanoramaCheck = new System.Windows.Forms.PictureBox();
            this.buttonSetViewPanoramaNarrow = new System.Windows.Forms.Button();
            this.buttonSetViewPanoramaWide = new System.Windows.Forms.Button();
            this.buttonSetViewVCam = new System.Windows.Forms.Button();
            this.buttonSetViewPanorama = new System.Windows.Forms.Button();
            this.panelCameraMount = new GradientPanel();
            this.pictureboxSetMountAutoCheck = new System.Windows.Forms.PictureBox();
            this.pictureboxSetTableMountCheck = new System.Windows.Forms.PictureBox();
            this.pictureboxSetWallMountCheck = new System.Windows.Forms.PictureBox();
            this.pictureboxSetCeilingMountCheck = new System.Windows.Forms.PictureBox();
            this.buttonSelectCeilingMount = new System.Windows.Forms.Button();
            this.buttonSelectWallMount = new System.Windows.Forms.Button();
            this.buttonSelectTableMount = new System.Windows.Forms.Button();
            this.buttonSelectMountAuto = new System.Windows.Forms.Button();
            this.panelOptions = new GradientPanel();
            this.buttonResetPTZ = new System.Windows.Forms.Button();
            this.buttonSetCameraAngle = new System.Windows.Forms.Button();
            this.buttonSavePTZ = new System.Windows.Forms.Button();
            this.buttonSetViewType = new System.Windows.Forms.Button();
            this.panelTop.SuspendLayout();
            this.ToolBarBottom.SuspendLayout();
            this.panelViewType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetViewPanoramaNarrowCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetViewVCamCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetViewPanoramaWideCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetViewFisheyeCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetViewPanoramaCheck)).BeginInit();
            this.panelCameraMount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetMountAutoCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetTableMountCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetWallMountCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetCeilingMountCheck)).BeginInit();
            this.panelOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripcopy
            // 
            this.contextMenuStripcopy.Name = "contextMenuStripcopy";
            resources.ApplyResources(this.contextMenuStripcopy, "contextMenuStripcopy");
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.BackColor = System.Drawing.Color.Transparent;
            this.panelTop.Controls.Add(this.labelName);
            this.panelTop.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelTop.Name = "panelTop";
            // 
            // timerHideToolBarBottom
            // 
            this.timerHideToolBarBottom.Interval = 3000;
            this.timerHideToolBarBottom.Tick += new System.EventHandler(this.HideToolBarBottomTimer_Tick);
            // 
            // timerHideEvviviaOptions
            // 
            this.timerHideEvviviaOptions.Interval = 2000;
            this.timerHideEvviviaOptions.Tick += new System.EventHandler(this.HideOptionsMenuTimer_Tick);
            // 
            // timerHideCameraMountPanel
            // 
            this.timerHideCameraMountPanel.Interval = 2000;
            this.timerHideCameraMountPanel.Tick += new System.EventHandler(this.HideCameraMountPanelTimer_Tick);
            // 
            // timerHideViewTypePanel
            // 
            this.timerHideViewTypePanel.Interval = 2000;
            this.timerHideViewTypePanel.Tick += new System.EventHandler(this.HideViewTypePanelTimer_Tick);
            // 
            // labelFPSAverage
            // 
            resources.ApplyResources(this.labelFPSAverage, "labelFPSAverage");
            this.labelFPSAverage.BackColor = System.Drawing.Color.Transparent;
            this.labelFPSAverage.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.labelFPSAverage.Name = "labelFPSAverage";
            // 
            // labelDewarpMethod
            // 
            resources.ApplyResources(this.labelDewarpMethod, "labelDewarpMethod");
            this.labelDewarpMethod.Name = "labelDewarpMethod";
            // 
            // labelErrorMessage
            // 
            resources.ApplyResources(this.labelErrorMessage, "labelErrorMessage");
            this.labelErrorMessage.BackColor = System.Drawing.Color.Transparent;
            this.labelErrorMessage.ForeColor = System.Drawing.SystemColors.Control;
            this.labelErrorMessage.Name = "labelErrorMessage";
            // 
            // ToolBarBottom
            // 
            this.ToolBarBottom.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.ToolBarBottom, "ToolBarBottom");
            this.ToolBarBottom.Controls.Add(this.labelCameraName);
            this.ToolBarBottom.Controls.Add(this.labelElnenixEvviviaBranding);
            this.ToolBarBottom.Controls.Add(this.buttonAboutVelneRenPlugin);
            this.ToolBarBottom.Controls.Add(this.buttonLogoOnly);
            this.ToolBarBottom.Controls.Add(this.buttonOptions);
            this.ToolBarBottom.Controls.Add(this.buttonSelectCamera);
            this.ToolBarBottom.Name = "ToolBarBottom";
            this.ToolBarBottom.PageEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(18)))), ((int)(((byte)(18)))));
            this.ToolBarBottom.PageStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(57)))), ((int)(((byte)(64)))));
            this.ToolBarBottom.MouseEnter += new System.EventHandler(this.ToolBarBottom_MouseEnter);
            this.ToolBarBottom.MouseLeave += new System.EventHandler(this.ToolBarBottom_MouseLeave);
            // 
            // labelCameraName
            // 
            resources.ApplyResources(this.labelCameraName, "labelCameraName");
            this.labelCameraName.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelCameraName.Name = "labelCameraName";
            // 
            // labelElnenixEvviviaBranding
            // 
            resources.ApplyResources(this.labelElnenixEvviviaBranding, "labelElnenixEvviviaBranding");
            this.labelElnenixEvviviaBranding.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelElnenixEvviviaBranding.Name = "labelElnenixEvviviaBranding";
            // 
            // buttonAboutVelneRenPlugin
            // 
            this.buttonAboutVelneRenPlugin.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonAboutVelneRenPlugin, "buttonAboutVelneRenPlugin");
            this.buttonAboutVelneRenPlugin.FlatAppearance.BorderSize = 0;
            this.buttonAboutVelneRenPlugin.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonAboutVelneRenPlugin.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonAboutVelneRenPlugin.Name = "buttonAboutVelneRenPlugin";
            this.buttonAboutVelneRenPlugin.UseVisualStyleBackColor = false;
            this.buttonAboutVelneRenPlugin.Click += new System.EventHandler(this.buttonAboutVelneRenPlugin_Click);
            // 
            // buttonLogoOnly
            // 
            this.buttonLogoOnly.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonLogoOnly, "buttonLogoOnly");
            this.buttonLogoOnly.FlatAppearance.BorderSize = 0;
            this.buttonLogoOnly.Name = "buttonLogoOnly";
            this.buttonLogoOnly.UseVisualStyleBackColor = false;
            // 
            // buttonOptions
            // 
            this.buttonOptions.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonOptions, "buttonOptions");
            this.buttonOptions.FlatAppearance.BorderSize = 0;
            this.buttonOptions.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonOptions.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonOptions.Name = "buttonOptions";
            this.buttonOptions.UseVisualStyleBackColor = false;
            this.buttonOptions.Click += new System.EventHandler(this.Options_Click);
            // 
            // buttonSelectCamera
            // 
            this.buttonSelectCamera.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonSelectCamera, "buttonSelectCamera");
            this.buttonSelectCamera.FlatAppearance.BorderSize = 0;
            this.buttonSelectCamera.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonSelectCamera.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonSelectCamera.Name = "buttonSelectCamera";
            this.buttonSelectCamera.UseVisualStyleBackColor = false;
            this.buttonSelectCamera.Click += new System.EventHandler(this.Select_Camera_Click);
            // 
            // panelViewType
            // 
            resources.ApplyResources(this.panelViewType, "panelViewType");
            this.panelViewType.Controls.Add(this.pictureboxSetViewPanoramaNarrowCheck);
            this.panelViewType.Controls.Add(this.pictureboxSetViewVCamCheck);
            this.panelViewType.Controls.Add(this.pictureboxSetViewPanoramaWideCheck);
            this.panelViewType.Controls.Add(this.pictureboxSetViewFisheyeCheck);
            this.panelViewType.Controls.Add(this.buttonSetViewFisheye);
            this.panelViewType.Controls.Add(this.pictureboxSetViewPanoramaCheck);
            this.panelViewType.Controls.Add(this.buttonSetViewPanoramaNarrow);
            this.panelViewType.Controls.Add(this.buttonSetViewPanoramaWide);
            this.panelViewType.Controls.Add(this.buttonSetViewVCam);
            this.panelViewType.Controls.Add(this.buttonSetViewPanorama);
            this.panelViewType.Name = "panelViewType";
            this.panelViewType.PageEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(18)))), ((int)(((byte)(18)))));
            this.panelViewType.PageStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(57)))), ((int)(((byte)(64)))));
            this.panelViewType.MouseEnter += new System.EventHandler(this.ViewTypePanel_MouseEnter);
            this.panelViewType.MouseLeave += new System.EventHandler(this.ViewTypePanel_MouseLeave);
            // 
            // pictureboxSetViewPanoramaNarrowCheck
            // 
            this.pictureboxSetViewPanoramaNarrowCheck.BackColor = System.Drawing.Color.Transparent;
            this.pictureboxSetViewPanoramaNarrowCheck.BackgroundImage = global::VelneRen.Properties.Resources.check;
            resources.ApplyResources(this.pictureboxSetViewPanoramaNarrowCheck, "pictureboxSetViewPanoramaNarrowCheck");
            this.pictureboxSetViewPanoramaNarrowCheck.Name = "pictureboxSetViewPanoramaNarrowCheck";
            this.pictureboxSetViewPanoramaNarrowCheck.TabStop = false;
            // 
            // pictureboxSetViewVCamCheck
            // 
            this.pictureboxSetViewVCamCheck.BackColor = System.Drawing.Color.Transparent;
            this.pictureboxSetViewVCamCheck.BackgroundImage = global::VelneRen.Properties.Resources.check;
            resources.ApplyResources(this.pictureboxSetViewVCamCheck, "pictureboxSetViewVCamCheck");
            this.pictureboxSetViewVCamCheck.Name = "pictureboxSetViewVCamCheck";
            this.pictureboxSetViewVCamCheck.TabStop = false;
            // 
            // pictureboxSetViewPanoramaWideCheck
            // 
            this.pictureboxSetViewPanoramaWideCheck.BackColor = System.Drawing.Color.Transparent;
            this.pictureboxSetViewPanoramaWideCheck.BackgroundImage = global::VelneRen.Properties.Resources.check;
            resources.ApplyResources(this.pictureboxSetViewPanoramaWideCheck, "pictureboxSetViewPanoramaWideCheck");
            this.pictureboxSetViewPanoramaWideCheck.Name = "pictureboxSetViewPanoramaWideCheck";
            this.pictureboxSetViewPanoramaWideCheck.TabStop = false;
            // 
            // pictureboxSetViewFisheyeCheck
            // 
            this.pictureboxSetViewFisheyeCheck.BackColor = System.Drawing.Color.Transparent;
            this.pictureboxSetViewFisheyeCheck.BackgroundImage = global::VelneRen.Properties.Resources.check;
            resources.ApplyResources(this.pictureboxSetViewFisheyeCheck, "pictureboxSetViewFisheyeCheck");
            this.pictureboxSetViewFisheyeCheck.Name = "pictureboxSetViewFisheyeCheck";
            this.pictureboxSetViewFisheyeCheck.TabStop = false;
            // 
            // buttonSetViewFisheye
            // 
            this.buttonSetViewFisheye.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonSetViewFisheye, "buttonSetViewFisheye");
            this.buttonSetViewFisheye.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.buttonSetViewFisheye.Name = "buttonSetViewFisheye";
            this.buttonSetViewFisheye.UseVisualStyleBackColor = false;
            this.buttonSetViewFisheye.Click += new System.EventHandler(this.SetViewFisheye_Click);
            this.buttonSetViewFisheye.MouseEnter += new System.EventHandler(this.ViewTypePanel_MouseEnter);
            this.buttonSetViewFisheye.MouseLeave += new System.EventHandler(this.ViewTypePanel_MouseLeave);
            // 
            // pictureboxSetViewPanoramaCheck
            // 
            this.pictureboxSetViewPanoramaCheck.BackColor = System.Drawing.Color.Transparent;
            this.pictureboxSetViewPanoramaCheck.BackgroundImage = global::VelneRen.Properties.Resources.check;
            resources.ApplyResources(this.pictureboxSetViewPanoramaCheck, "pictureboxSetViewPanoramaCheck");
            this.pictureboxSetViewPanoramaCheck.Name = "pictureboxSetViewPanoramaCheck";
            this.pictureboxSetViewPanoramaCheck.TabStop = false;
            // 
            // buttonSetViewPanoramaNarrow
            // 
            this.buttonSetViewPanoramaNarrow.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonSetViewPanoramaNarrow, "buttonSetViewPanoramaNarrow");
            this.buttonSetViewPanoramaNarrow.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.buttonSetViewPanoramaNarrow.Name = "buttonSetViewPanoramaNarrow";
            this.buttonSetViewPanoramaNarrow.UseVisualStyleBackColor = false;
            this.buttonSetViewPanoramaNarrow.Click += new System.EventHandler(this.SetViewPanoramaNarrow_Click);
            this.buttonSetViewPanoramaNarrow.MouseEnter += new System.EventHandler(this.ViewTypePanel_MouseEnter);
            this.buttonSetViewPanoramaNarrow.MouseLeave += new System.EventHandler(this.ViewTypePanel_MouseLeave);
            // 
            // buttonSetViewPanoramaWide
            // 
            this.buttonSetViewPanoramaWide.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonSetViewPanoramaWide, "buttonSetViewPanoramaWide");
            this.buttonSetViewPanoramaWide.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.buttonSetViewPanoramaWide.Name = "buttonSetViewPanoramaWide";
            this.buttonSetViewPanoramaWide.UseVisualStyleBackColor = false;
            this.buttonSetViewPanoramaWide.Click += new System.EventHandler(this.SetViewPanoramaWide_Click);
            this.buttonSetViewPanoramaWide.MouseEnter += new System.EventHandler(this.ViewTypePanel_MouseEnter);
            this.buttonSetViewPanoramaWide.MouseLeave += new System.EventHandler(this.ViewTypePanel_MouseLeave);
            // 
            // buttonSetViewVCam
            // 
            this.buttonSetViewVCam.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonSetViewVCam, "buttonSetViewVCam");
            this.buttonSetViewVCam.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.buttonSetViewVCam.Name = "buttonSetViewVCam";
            this.buttonSetViewVCam.UseVisualStyleBackColor = false;
            this.buttonSetViewVCam.Click += new System.EventHandler(this.SetViewVCam_Click);
            this.buttonSetViewVCam.MouseEnter += new System.EventHandler(this.ViewTypePanel_MouseEnter);
            this.buttonSetViewVCam.MouseLeave += new System.EventHandler(this.ViewTypePanel_MouseLeave);
            // 
            // buttonSetViewPanorama
            // 
            this.buttonSetViewPanorama.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonSetViewPanorama, "buttonSetViewPanorama");
            this.buttonSetViewPanorama.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.buttonSetViewPanorama.Name = "buttonSetViewPanorama";
            this.buttonSetViewPanorama.UseVisualStyleBackColor = false;
            this.buttonSetViewPanorama.Click += new System.EventHandler(this.SetViewPanorama_Click);
            this.buttonSetViewPanorama.MouseEnter += new System.EventHandler(this.ViewTypePanel_MouseEnter);
            this.buttonSetViewPanorama.MouseLeave += new System.EventHandler(this.ViewTypePanel_MouseLeave);
            // 
            // panelCameraMount
            // 
            resources.ApplyResources(this.panelCameraMount, "panelCameraMount");
            this.panelCameraMount.Controls.Add(this.pictureboxSetMountAutoCheck);
            this.panelCameraMount.Controls.Add(this.pictureboxSetTableMountCheck);
            this.panelCameraMount.Controls.Add(this.pictureboxSetWallMountCheck);
            this.panelCameraMount.Controls.Add(this.pictureboxSetCeilingMountCheck);
            this.panelCameraMount.Controls.Add(this.buttonSelectCeilingMount);
            this.panelCameraMount.Controls.Add(this.buttonSelectWallMount);
            this.panelCameraMount.Controls.Add(this.buttonSelectTableMount);
            this.panelCameraMount.Controls.Add(this.buttonSelectMountAuto);
            this.panelCameraMount.Name = "panelCameraMount";
            this.panelCameraMount.PageEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(18)))), ((int)(((byte)(18)))));
            this.panelCameraMount.PageStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(57)))), ((int)(((byte)(64)))));
            this.panelCameraMount.MouseEnter += new System.EventHandler(this.CameraMountPanel_MouseEnter);
            this.panelCameraMount.MouseLeave += new System.EventHandler(this.CameraMountPanel_MouseLeave);
            // 
            // pictureboxSetMountAutoCheck
            // 
            this.pictureboxSetMountAutoCheck.BackColor = System.Drawing.Color.Transparent;
            this.pictureboxSetMountAutoCheck.BackgroundImage = global::VelneRen.Properties.Resources.check;
            resources.ApplyResources(this.pictureboxSetMountAutoCheck, "pictureboxSetMountAutoCheck");
            this.pictureboxSetMountAutoCheck.Name = "pictureboxSetMountAutoCheck";
            this.pictureboxSetMountAutoCheck.TabStop = false;
            // 
            // pictureboxSetTableMountCheck
            // 
            this.pictureboxSetTableMountCheck.BackColor = System.Drawing.Color.Transparent;
            this.pictureboxSetTableMountCheck.BackgroundImage = global::VelneRen.Properties.Resources.check;
            resources.ApplyResources(this.pictureboxSetTableMountCheck, "pictureboxSetTableMountCheck");
            this.pictureboxSetTableMountCheck.Name = "pictureboxSetTableMountCheck";
            this.pictureboxSetTableMountCheck.TabStop = false;
            // 
            // pictureboxSetWallMountCheck
            // 
            this.pictureboxSetWallMountCheck.BackColor = System.Drawing.Color.Transparent;
            this.pictureboxSetWallMountCheck.BackgroundImage = global::VelneRen.Properties.Resources.check;
            resources.ApplyResources(this.pictureboxSetWallMountCheck, "pictureboxSetWallMountCheck");
            this.pictureboxSetWallMountCheck.Name = "pictureboxSetWallMountCheck";
            this.pictureboxSetWallMountCheck.TabStop = false;
            // 
            // pictureboxSetCeilingMountCheck
            // 
            this.pictureboxSetCeilingMountCheck.BackColor = System.Drawing.Color.Transparent;
            this.pictureboxSetCeilingMountCheck.BackgroundImage = global::VelneRen.Properties.Resources.check;
            resources.ApplyResources(this.pictureboxSetCeilingMountCheck, "pictureboxSetCeilingMountCheck");
            this.pictureboxSetCeilingMountCheck.Name = "pictureboxSetCeilingMountCheck";
            this.pictureboxSetCeilingMountCheck.TabStop = false;
            // 
            // buttonSelectCeilingMount
            // 
            this.buttonSelectCeilingMount.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonSelectCeilingMount, "buttonSelectCeilingMount");
            this.buttonSelectCeilingMount.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.buttonSelectCeilingMount.Name = "buttonSelectCeilingMount";
            this.buttonSelectCeilingMount.UseVisualStyleBackColor = false;
            this.buttonSelectCeilingMount.Click += new System.EventHandler(this.SelectCeilingMount_Click);
            this.buttonSelectCeilingMount.MouseEnter += new System.EventHandler(this.CameraMountPanel_MouseEnter);
            this.buttonSelectCeilingMount.MouseLeave += new System.EventHandler(this.CameraMountPanel_MouseLeave);
            // 
            // buttonSelectWallMount
            // 
            this.buttonSelectWallMount.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonSelectWallMount, "buttonSelectWallMount");
            this.buttonSelectWallMount.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.buttonSelectWallMount.Name = "buttonSelectWallMount";
            this.buttonSelectWallMount.UseVisualStyleBackColor = false;
            this.buttonSelectWallMount.Click += new System.EventHandler(this.SelectWallMount_Click);
            this.buttonSelectWallMount.MouseEnter += new System.EventHandler(this.CameraMountPanel_MouseEnter);
            this.buttonSelectWallMount.MouseLeave += new System.EventHandler(this.CameraMountPanel_MouseLeave);
            // 
            // buttonSelectTableMount
            // 
            this.buttonSelectTableMount.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonSelectTableMount, "buttonSelectTableMount");
            this.buttonSelectTableMount.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.buttonSelectTableMount.Name = "buttonSelectTableMount";
            this.buttonSelectTableMount.UseVisualStyleBackColor = false;
            this.buttonSelectTableMount.Click += new System.EventHandler(this.SelectTableMount_Click);
            this.buttonSelectTableMount.MouseEnter += new System.EventHandler(this.CameraMountPanel_MouseEnter);
            this.buttonSelectTableMount.MouseLeave += new System.EventHandler(this.CameraMountPanel_MouseLeave);
            // 
            // buttonSelectMountAuto
            // 
            this.buttonSelectMountAuto.BackColor = System.Drawing.Color.Transparent;
            this.buttonSelectMountAuto.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.buttonSelectMountAuto, "buttonSelectMountAuto");
            this.buttonSelectMountAuto.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.buttonSelectMountAuto.Name = "buttonSelectMountAuto";
            this.buttonSelectMountAuto.UseVisualStyleBackColor = false;
            this.buttonSelectMountAuto.Click += new System.EventHandler(this.SelectMountAuto_Click);
            this.buttonSelectMountAuto.MouseEnter += new System.EventHandler(this.CameraMountPanel_MouseEnter);
            this.buttonSelectMountAuto.MouseLeave += new System.EventHandler(this.CameraMountPanel_MouseLeave);
            // 
            // panelOptions
            // 
            resources.ApplyResources(this.panelOptions, "panelOptions");
            this.panelOptions.Controls.Add(this.buttonResetPTZ);
            this.panelOptions.Controls.Add(this.buttonSetCameraAngle);
            this.panelOptions.Controls.Add(this.buttonSavePTZ);
            this.panelOptions.Controls.Add(this.buttonSetViewType);
            this.panelOptions.Name = "panelOptions";
            this.panelOptions.PageEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(18)))), ((int)(((byte)(18)))));
            this.panelOptions.PageStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(57)))), ((int)(((byte)(64)))));
            this.panelOptions.MouseEnter += new System.EventHandler(this.OptionsPanel_MouseEnter);
            this.panelOptions.MouseLeave += new System.EventHandler(this.OptionsPanel_MouseLeave);
            // 
            // buttonResetPTZ
            // 
            this.buttonResetPTZ.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonResetPTZ, "buttonResetPTZ");
            this.buttonResetPTZ.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.buttonResetPTZ.Name = "buttonResetPTZ";
            this.buttonResetPTZ.UseVisualStyleBackColor = false;
            this.buttonResetPTZ.Click += new System.EventHandler(this.buttonResetPTZ_Click);
            // 
            // buttonSetCameraAngle
            // 
            this.buttonSetCameraAngle.BackColor = System.Drawing.Color.Transparent;
            this.buttonSetCameraAngle.FlatAppearance.BorderSize = 0;
            this.buttonSetCameraAngle.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonSetCameraAngle.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonSetCameraAngle, "buttonSetCameraAngle");
            this.buttonSetCameraAngle.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.buttonSetCameraAngle.Name = "buttonSetCameraAngle";
            this.buttonSetCameraAngle.UseVisualStyleBackColor = false;
            this.buttonSetCameraAngle.Click += new System.EventHandler(this.SetCameraAngle_Click);
            this.buttonSetCameraAngle.MouseEnter += new System.EventHandler(this.CameraMountPanel_MouseEnter);
            this.buttonSetCameraAngle.MouseLeave += new System.EventHandler(this.CameraMountPanel_MouseLeave);
            // 
            // buttonSavePTZ
            // 
            this.buttonSavePTZ.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonSavePTZ, "buttonSavePTZ");
            this.buttonSavePTZ.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.buttonSavePTZ.Name = "buttonSavePTZ";
            this.buttonSavePTZ.UseVisualStyleBackColor = false;
            this.buttonSavePTZ.Click += new System.EventHandler(this.buttonSavePTZ_Click);
            // 
            // buttonSetViewType
            // 
            this.buttonSetViewType.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonSetViewType, "buttonSetViewType");
            this.buttonSetViewType.FlatAppearance.BorderSize = 0;
            this.buttonSetViewType.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonSetViewType.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonSetViewType.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.buttonSetViewType.Name = "buttonSetViewType";
            this.buttonSetViewType.UseVisualStyleBackColor = false;
            this.buttonSetViewType.Click += new System.EventHandler(this.SetViewType_Click);
            this.buttonSetViewType.MouseEnter += new System.EventHandler(this.ViewTypePanel_MouseEnter);
            this.buttonSetViewType.MouseLeave += new System.EventHandler(this.ViewTypePanel_MouseLeave);
            // 
            // VelneRenViewItemUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.labelErrorMessage);
            this.Controls.Add(this.ToolBarBottom);
            this.Controls.Add(this.labelDewarpMethod);
            this.Controls.Add(this.labelFPSAverage);
            this.Controls.Add(this.panelViewType);
            this.Controls.Add(this.panelCameraMount);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelOptions);
            this.Maximized = true;
            this.Name = "VelneRenViewItemUserControl";
            this.Selected = true;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.VelneRenViewItemUserControl_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ViewItemUserControlMouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ViewItemUserControlMouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DewarperOnMouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DewarperOnMouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DewarperOnMouseUp);
            this.Resize += new System.EventHandler(this.OnResize);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ToolBarBottom.ResumeLayout(false);
            this.ToolBarBottom.PerformLayout();
            this.panelViewType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetViewPanoramaNarrowCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetViewVCamCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetViewPanoramaWideCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetViewFisheyeCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetViewPanoramaCheck)).EndInit();
            this.panelCameraMount.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetMountAutoCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetTableMountCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetWallMountCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSetCeilingMountCheck)).EndInit();
            this.panelOptions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.ContextMenuStrip contextMenuStripcopy;
        internal System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Button buttonSelectCamera;
        private GradientPanel ToolBarBottom;
        private System.Windows.Forms.Timer timerHideToolBarBottom;
        private System.Windows.Forms.Button buttonOptions;
        private GradientPanel panelOptions;
        private System.Windows.Forms.Timer timerHideEvviviaOptions;
        private System.Windows.Forms.Button buttonSetCameraAngle;
        private GradientPanel panelCameraMount;
        private System.Windows.Forms.PictureBox pictureboxSetTableMountCheck;
        private System.Windows.Forms.PictureBox pictureboxSetWallMountCheck;
        private System.Windows.Forms.PictureBox pictureboxSetCeilingMountCheck;
        private System.Windows.Forms.Button buttonSelectTableMount;
        private System.Windows.Forms.Button buttonSelectWallMount;
        private System.Windows.Forms.Button buttonSelectCeilingMount;
        private System.Windows.Forms.Timer timerHideCameraMountPanel;
        private System.Windows.Forms.Button buttonSetViewType;
        private GradientPanel panelViewType;
        private System.Windows.Forms.Button buttonSetViewVCam;
        private System.Windows.Forms.Button buttonSetViewPanoramaWide;
        private System.Windows.Forms.Button buttonSetViewPanorama;
        private System.Windows.Forms.Button buttonSetViewPanoramaNarrow;
        private System.Windows.Forms.PictureBox pictureboxSetViewPanoramaNarrowCheck;
        private System.Windows.Forms.PictureBox pictureboxSetViewFisheyeCheck;
        private System.Windows.Forms.Button buttonSetViewFisheye;
        private System.Windows.Forms.PictureBox pictureboxSetViewPanoramaWideCheck;
        private System.Windows.Forms.PictureBox pictureboxSetViewPanoramaCheck;
        private System.Windows.Forms.PictureBox pictureboxSetViewVCamCheck;
        private System.Windows.Forms.Timer timerHideViewTypePanel;
        private System.Windows.Forms.Button buttonAboutVelneRenPlugin;
        private System.Windows.Forms.PictureBox pictureboxSetMountAutoCheck;
        private System.Windows.Forms.Button buttonSelectMountAuto;
        private System.Windows.Forms.Button buttonLogoOnly;
        private System.Windows.Forms.Label labelElnenixEvviviaBranding;
        private System.Windows.Forms.Label labelCameraName;
        private System.Windows.Forms.Button buttonSavePTZ;
        private System.Windows.Forms.Timer timerFPS;
        private System.Windows.Forms.Label labelFPSAverage;
        private System.Windows.Forms.Label labelDewarpMethod;
        private System.Windows.Forms.Label labelErrorMessage;
        private System.Windows.Forms.Button buttonResetPTZ;
    }
}
