using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
    partial class MainDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainDialog));
            imageList1 = new ImageList(components);
            tipMessage = new ToolTip(components);
            lblPromptMessage = new Label();
            lnkInfo = new LinkLabel();
            btnKeepGoing = new Button();
            lblPunyUrl2 = new Label();
            chkRemember = new CheckBox();
            btnTBT = new Button();
            lblHeaderBanner = new Label();
            pnlMessage = new Panel();
            lblMessage = new Label();
            panel1 = new Panel();
            pnlPunyWarning = new Panel();
            lblPunyWarning = new Label();
            pnlPunyMsg = new Panel();
            lblUnwindDownloaded = new Label();
            panel2 = new Panel();
            pnlMessage.SuspendLayout();
            panel1.SuspendLayout();
            pnlPunyWarning.SuspendLayout();
            pnlPunyMsg.SuspendLayout();
            SuspendLayout();
            // 
            // imageList1
            // 
            imageList1.ImageStream = ((ImageListStreamer) (resources.GetObject("imageList1.ImageStream")));
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "DALNOLIX-16.JPG");
            imageList1.Images.SetKeyName(1, "SecondChanceIcon.ico");
            imageList1.Images.SetKeyName(2, "secondchancewhite.jpg");
            imageList1.Images.SetKeyName(3, "hand_logo.png");
            // 
            // lblPromptMessage
            // 
            lblPromptMessage.AutoSize = true;
            lblPromptMessage.BackColor = SystemColors.ControlLightLight;
            lblPromptMessage.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
            lblPromptMessage.ForeColor = SystemColors.ControlText;
            lblPromptMessage.Location = new Point(144, 68);
            lblPromptMessage.Margin = new Padding(4, 0, 4, 0);
            lblPromptMessage.MaximumSize = new Size(645, 194);
            lblPromptMessage.MinimumSize = new Size(645, 21);
            lblPromptMessage.Name = "lblPromptMessage";
            lblPromptMessage.Size = new Size(645, 21);
            lblPromptMessage.TabIndex = 2;
            lblPromptMessage.Text = "Do you want to proceed opening the link below?";
            // 
            // lnkInfo
            // 
            lnkInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lnkInfo.AutoSize = true;
            lnkInfo.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            lnkInfo.Location = new Point(448, 226);
            lnkInfo.Margin = new Padding(4, 0, 4, 0);
            lnkInfo.Name = "lnkInfo";
            lnkInfo.Size = new Size(106, 15);
            lnkInfo.TabIndex = 6;
            lnkInfo.TabStop = true;
            lnkInfo.Text = "Review 7 Red Flags";
            // 
            // btnKeepGoing
            // 
            btnKeepGoing.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnKeepGoing.AutoSize = true;
            btnKeepGoing.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnKeepGoing.BackColor = SystemColors.ControlLightLight;
            btnKeepGoing.DialogResult = DialogResult.OK;
            btnKeepGoing.FlatAppearance.BorderSize = 2;
            btnKeepGoing.FlatStyle = FlatStyle.System;
            btnKeepGoing.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            btnKeepGoing.Location = new Point(129, 257);
            btnKeepGoing.Margin = new Padding(8);
            btnKeepGoing.Name = "btnKeepGoing";
            btnKeepGoing.Padding = new Padding(4, 5, 4, 5);
            btnKeepGoing.Size = new Size(155, 39);
            btnKeepGoing.TabIndex = 1;
            btnKeepGoing.Text = "It's OK, keep going";
            btnKeepGoing.UseVisualStyleBackColor = true;
            btnKeepGoing.Click += BtnKeepGoing_Click;
            // 
            // lblPunyUrl2
            // 
            lblPunyUrl2.AutoSize = true;
            lblPunyUrl2.FlatStyle = FlatStyle.Flat;
            lblPunyUrl2.Font = new Font("Segoe UI Semibold", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
            lblPunyUrl2.ForeColor = Color.RoyalBlue;
            lblPunyUrl2.Location = new Point(0, 0);
            lblPunyUrl2.Margin = new Padding(4, 0, 0, 0);
            lblPunyUrl2.MaximumSize = new Size(640, 5250);
            lblPunyUrl2.MinimumSize = new Size(640, 20);
            lblPunyUrl2.Name = "lblPunyUrl2";
            lblPunyUrl2.Size = new Size(640, 20);
            lblPunyUrl2.TabIndex = 9;
            lblPunyUrl2.Text = "https://fakedUrl.com";
            // 
            // chkRemember
            // 
            chkRemember.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            chkRemember.AutoSize = true;
            chkRemember.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            chkRemember.Location = new Point(429, 241);
            chkRemember.Margin = new Padding(4, 5, 4, 5);
            chkRemember.Name = "chkRemember";
            chkRemember.Size = new Size(84, 19);
            chkRemember.TabIndex = 7;
            chkRemember.Text = "Remember";
            chkRemember.UseVisualStyleBackColor = true;
            // 
            // btnTBT
            // 
            btnTBT.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnTBT.AutoSize = true;
            btnTBT.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnTBT.BackColor = SystemColors.ControlLightLight;
            btnTBT.DialogResult = DialogResult.Cancel;
            btnTBT.FlatAppearance.BorderColor = Color.FromArgb(242, 103, 33);
            btnTBT.FlatAppearance.BorderSize = 2;
            btnTBT.FlatAppearance.MouseOverBackColor = Color.FromArgb(242, 103, 33);
            btnTBT.FlatStyle = FlatStyle.System;
            btnTBT.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            btnTBT.ImageAlign = ContentAlignment.MiddleLeft;
            btnTBT.ImageKey = "(none)";
            btnTBT.ImageList = imageList1;
            btnTBT.Location = new Point(683, 257);
            btnTBT.Margin = new Padding(8);
            btnTBT.Name = "btnTBT";
            btnTBT.Padding = new Padding(4, 5, 4, 5);
            btnTBT.Size = new Size(129, 39);
            btnTBT.TabIndex = 0;
            btnTBT.Text = "Turn back time";
            btnTBT.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnTBT.UseVisualStyleBackColor = true;
            btnTBT.Click += BtnTBT_Click;
            // 
            // lblHeaderBanner
            // 
            lblHeaderBanner.AutoEllipsis = true;
            lblHeaderBanner.BackColor = Color.FromArgb(242, 103, 33);
            lblHeaderBanner.Dock = DockStyle.Top;
            lblHeaderBanner.Font = new Font("Segoe UI", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
            lblHeaderBanner.ForeColor = SystemColors.ButtonHighlight;
            lblHeaderBanner.ImageAlign = ContentAlignment.MiddleLeft;
            lblHeaderBanner.ImageKey = "secondchancewhite.jpg";
            lblHeaderBanner.ImageList = imageList1;
            lblHeaderBanner.Location = new Point(0, 0);
            lblHeaderBanner.Margin = new Padding(4, 0, 4, 0);
            lblHeaderBanner.Name = "lblHeaderBanner";
            lblHeaderBanner.Padding = new Padding(15, 0, 0, 0);
            lblHeaderBanner.Size = new Size(830, 56);
            lblHeaderBanner.TabIndex = 3;
            lblHeaderBanner.Text = "Second Chance Alert";
            lblHeaderBanner.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnlMessage
            // 
            pnlMessage.AutoScroll = true;
            pnlMessage.AutoSize = true;
            pnlMessage.Controls.Add(lblMessage);
            pnlMessage.Location = new Point(146, 115);
            pnlMessage.Margin = new Padding(0);
            pnlMessage.MaximumSize = new Size(676, 300);
            pnlMessage.MinimumSize = new Size(676, 24);
            pnlMessage.Name = "pnlMessage";
            pnlMessage.Size = new Size(676, 24);
            pnlMessage.TabIndex = 11;
            // 
            // lblMessage
            // 
            lblMessage.AutoSize = true;
            lblMessage.FlatStyle = FlatStyle.Flat;
            lblMessage.Font = new Font("Segoe UI Semibold", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
            lblMessage.ForeColor = Color.RoyalBlue;
            lblMessage.Location = new Point(0, 0);
            lblMessage.Margin = new Padding(4, 0, 0, 0);
            lblMessage.MaximumSize = new Size(640, 5250);
            lblMessage.MinimumSize = new Size(640, 20);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(640, 20);
            lblMessage.TabIndex = 4;
            lblMessage.Text = "https://www.google.com";
            // 
            // panel1
            // 
            panel1.BackColor = Color.White;
            panel1.Controls.Add(pnlPunyWarning);
            panel1.Controls.Add(pnlPunyMsg);
            panel1.Controls.Add(lblUnwindDownloaded);
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(pnlMessage);
            panel1.Controls.Add(lblHeaderBanner);
            panel1.Controls.Add(btnTBT);
            panel1.Controls.Add(chkRemember);
            panel1.Controls.Add(btnKeepGoing);
            panel1.Controls.Add(lnkInfo);
            panel1.Controls.Add(lblPromptMessage);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Margin = new Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new Size(830, 314);
            panel1.TabIndex = 11;
            // 
            // pnlPunyWarning
            // 
            pnlPunyWarning.AutoScroll = true;
            pnlPunyWarning.AutoSize = true;
            pnlPunyWarning.Controls.Add(lblPunyWarning);
            pnlPunyWarning.Location = new Point(147, 161);
            pnlPunyWarning.Margin = new Padding(0);
            pnlPunyWarning.MaximumSize = new Size(676, 194);
            pnlPunyWarning.MinimumSize = new Size(676, 24);
            pnlPunyWarning.Name = "pnlPunyWarning";
            pnlPunyWarning.Size = new Size(676, 24);
            pnlPunyWarning.TabIndex = 17;
            pnlPunyWarning.Visible = false;
            // 
            // lblPunyWarning
            // 
            lblPunyWarning.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblPunyWarning.AutoSize = true;
            lblPunyWarning.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            lblPunyWarning.ForeColor = SystemColors.ControlText;
            lblPunyWarning.Location = new Point(0, 2);
            lblPunyWarning.Margin = new Padding(0);
            lblPunyWarning.MaximumSize = new Size(660, 194);
            lblPunyWarning.MinimumSize = new Size(660, 17);
            lblPunyWarning.Name = "lblPunyWarning";
            lblPunyWarning.Size = new Size(660, 17);
            lblPunyWarning.TabIndex = 17;
            lblPunyWarning.Text = "This is a potentially dangerous link actually going to:";
            lblPunyWarning.Visible = false;
            // 
            // pnlPunyMsg
            // 
            pnlPunyMsg.AutoScroll = true;
            pnlPunyMsg.AutoSize = true;
            pnlPunyMsg.Controls.Add(lblPunyUrl2);
            pnlPunyMsg.Location = new Point(146, 188);
            pnlPunyMsg.Margin = new Padding(0);
            pnlPunyMsg.MaximumSize = new Size(676, 300);
            pnlPunyMsg.MinimumSize = new Size(676, 24);
            pnlPunyMsg.Name = "pnlPunyMsg";
            pnlPunyMsg.Size = new Size(676, 24);
            pnlPunyMsg.TabIndex = 14;
            pnlPunyMsg.Visible = false;
            // 
            // lblUnwindDownloaded
            // 
            lblUnwindDownloaded.AutoSize = true;
            lblUnwindDownloaded.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            lblUnwindDownloaded.ForeColor = SystemColors.ControlText;
            lblUnwindDownloaded.Location = new Point(146, 94);
            lblUnwindDownloaded.Margin = new Padding(4, 5, 4, 0);
            lblUnwindDownloaded.MaximumSize = new Size(660, 194);
            lblUnwindDownloaded.MinimumSize = new Size(660, 17);
            lblUnwindDownloaded.Name = "lblUnwindDownloaded";
            lblUnwindDownloaded.Size = new Size(660, 17);
            lblUnwindDownloaded.TabIndex = 13;
            lblUnwindDownloaded.Text = "This is a potentially dangerous link actually going to:";
            lblUnwindDownloaded.Visible = false;
            // 
            // panel2
            // 
            panel2.BackgroundImage = ((Image) (resources.GetObject("panel2.BackgroundImage")));
            panel2.BackgroundImageLayout = ImageLayout.Stretch;
            panel2.Location = new Point(1, 56);
            panel2.Margin = new Padding(4, 5, 4, 5);
            panel2.Name = "panel2";
            panel2.Size = new Size(120, 160);
            panel2.TabIndex = 12;
            // 
            // MainDialog
            // 
            AcceptButton = btnTBT;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            BackColor = Color.White;
            CancelButton = btnTBT;
            ClientSize = new Size(830, 314);
            Controls.Add(panel1);
            Font = new Font("Segoe UI", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = ((Icon) (resources.GetObject("$this.Icon")));
            KeyPreview = true;
            Margin = new Padding(4, 5, 4, 5);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(846, 334);
            Name = "MainDialog";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "QuadaVia Second Chance";
            TopMost = true;
            FormClosed += MainDialog_FormClosed;
            Load += MainDialog_Load;
            Shown += MainDialog_Shown;
            pnlMessage.ResumeLayout(false);
            pnlMessage.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            pnlPunyWarning.ResumeLayout(false);
            pnlPunyWarning.PerformLayout();
            pnlPunyMsg.ResumeLayout(false);
            pnlPunyMsg.PerformLayout();
            ResumeLayout(false);
        }

        private Label lblPromptMessage;
        private ImageList imageList1;
        private ToolTip tipMessage;
        private LinkLabel lnkInfo;
        private Label lblPunyUrl2;
        private CheckBox chkRemember;
        private Label lblHeaderBanner;
        private Panel pnlMessage;
        private Label lblMessage;
        private Panel panel1;
        private Panel panel2;
        private Label lblUnwindDownloaded;
        private Panel pnlPunyMsg;
        private Panel pnlPunyWarning;
        private Label lblPunyWarning;

        #endregion
    }
}
