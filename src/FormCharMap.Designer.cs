namespace FontBuilder
{
    partial class FormCharMap
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.lbScripts = new System.Windows.Forms.CheckedListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.lblMouseOverCharCode = new System.Windows.Forms.Label();
            this.charMapView = new FontBuilder.CharMapView();
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label3;
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(2, 6);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(79, 13);
            label1.TabIndex = 31;
            label1.Text = "Character Sets:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(201, 6);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(60, 13);
            label2.TabIndex = 33;
            label2.Text = "Characters:";
            // 
            // lbScripts
            // 
            this.lbScripts.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbScripts.FormattingEnabled = true;
            this.lbScripts.IntegralHeight = false;
            this.lbScripts.Location = new System.Drawing.Point(5, 22);
            this.lbScripts.Name = "lbScripts";
            this.lbScripts.Size = new System.Drawing.Size(193, 321);
            this.lbScripts.TabIndex = 34;
            this.lbScripts.SelectedIndexChanged += new System.EventHandler(this.lbScripts_SelectedIndexChanged);
            this.lbScripts.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lbScripts_ItemCheck);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(5, 349);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(93, 23);
            this.btnOk.TabIndex = 35;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(104, 349);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(94, 23);
            this.button2.TabIndex = 36;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // lblMouseOverCharCode
            // 
            this.lblMouseOverCharCode.Location = new System.Drawing.Point(245, 354);
            this.lblMouseOverCharCode.Name = "lblMouseOverCharCode";
            this.lblMouseOverCharCode.Size = new System.Drawing.Size(128, 18);
            this.lblMouseOverCharCode.TabIndex = 37;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(204, 354);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(35, 13);
            label3.TabIndex = 38;
            label3.Text = "Code:";
            // 
            // charMapView
            // 
            this.charMapView.FontPath = "";
            this.charMapView.Location = new System.Drawing.Point(204, 22);
            this.charMapView.Name = "charMapView";
            this.charMapView.Size = new System.Drawing.Size(529, 321);
            this.charMapView.TabIndex = 32;
            this.charMapView.Text = "charMapView1";
            this.charMapView.UnicodeRange = null;
            this.charMapView.MouseOverCharCodeChanged += new System.EventHandler(this.charMapView_MouseOverCharCodeChanged);
            this.charMapView.SelectedCharactersChanged += new System.EventHandler(this.charMapView_SelectedCharactersChanged);
            // 
            // FormCharMap
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(738, 378);
            this.Controls.Add(label3);
            this.Controls.Add(this.lblMouseOverCharCode);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lbScripts);
            this.Controls.Add(label2);
            this.Controls.Add(this.charMapView);
            this.Controls.Add(label1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCharMap";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Characters";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public CharMapView charMapView;
        private System.Windows.Forms.CheckedListBox lbScripts;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label lblMouseOverCharCode;

    }
}
