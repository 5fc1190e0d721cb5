using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AndroidAuto.Executers.Mails;
using AndroidAuto.Models.Implements;

namespace AndroidAuto.Controls.AutoActionControls
{
    public class CreateEmailAutoActionControl : AndroidAuto.ScriptCreator.AutoActionControl.InputFromPropertyAutoActionControl
    {
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox comboBox_serverMail;
        private System.ComponentModel.IContainer components = null;

        public CreateEmailAutoActionControl()
        {
            InitializeComponent();
        }

        public override void SetAutoAction(Models.Interfaces.IAutoAction AutoAction)
        {
            base.SetAutoAction(AutoAction);

            var mailType = typeof(IMailHelper);
            var mailHelpers = mailType.Assembly.GetTypes().Where(q=> mailType.IsAssignableFrom(q))
                .Where(q => q.IsClass)
                .Select(q => Activator.CreateInstance(q) as IMailHelper)
                .Where(q => q != null).ToArray();



            this.comboBox_serverMail.DisplayMember = "ServerName";
            this.comboBox_serverMail.Items.Clear();
            this.comboBox_serverMail.Items.AddRange(mailHelpers);

            var actionType = AutoAction as CreateEmailAutoAction;
            if(actionType != null)
            {
                this.MailHelperSelected = mailHelpers?.FirstOrDefault(q => q.GetType().Name == actionType.MailHelperType?.Name);
            }
                 
        }
        public IMailHelper MailHelperSelected { get => comboBox_serverMail.SelectedItem as IMailHelper; set => comboBox_serverMail.SelectedItem = value; }

        public override bool Ok()
        {
            if (comboBox_serverMail.SelectedItem == null)
                return false;
            var actionType = AutoAction as CreateEmailAutoAction;
            if (actionType != null)
            {
                actionType.MailHelperType = MailHelperSelected.GetType();
            }

            return base.Ok();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_serverMail = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(14, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 23);
            this.label1.TabIndex = 16;
            this.label1.Text = "Server Mail";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBox_serverMail
            // 
            this.comboBox_serverMail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_serverMail.FormattingEnabled = true;
            this.comboBox_serverMail.Location = new System.Drawing.Point(123, 38);
            this.comboBox_serverMail.Name = "comboBox_serverMail";
            this.comboBox_serverMail.Size = new System.Drawing.Size(159, 24);
            this.comboBox_serverMail.TabIndex = 15;
            // 
            // CreateEmailAutoActionControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox_serverMail);
            this.Name = "BeginReceiverOTPEmailAutoActionControl";
            this.Size = new System.Drawing.Size(292, 116);
            this.Controls.SetChildIndex(this.comboBox_notFound, 0);
            this.Controls.SetChildIndex(this.comboBox_serverMail, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.ResumeLayout(false);
        }
    }
}
