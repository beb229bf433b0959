namespace WindowsFormsApplication1
{
    partial class Form1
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

        private void InitializeComponent()
        {
            this.hostText = new System.Windows.Forms.TextBox();
            this.portText = new System.Windows.Forms.TextBox();
            this.port = new System.Windows.Forms.Label();
            this.host = new System.Windows.Forms.Label();
            this.name = new System.Windows.Forms.Label();
            this.nameText = new System.Windows.Forms.TextBox();
            this.join_guesser = new System.Windows.Forms.Button();
            this.msgBox = new System.Windows.Forms.TextBox();
            this.send = new System.Windows.Forms.Button();
            this.msgList = new System.Windows.Forms.TextBox();
            this.quitB = new System.Windows.Forms.Button();
            this.join_drawer = new System.Windows.Forms.Button();
            this.thePanel = new WindowsFormsApplication1.MyPanel();
            this.SuspendLayout();
            // 
            // hostText
            // 
            this.hostText.Location = new System.Drawing.Point(81, 6);
            this.hostText.Name = "hostText";
            this.hostText.Size = new System.Drawing.Size(100, 20);
            this.hostText.TabIndex = 0;
            this.hostText.Text = "127.0.0.1";
            // 
            // portText
            // 
            this.portText.Location = new System.Drawing.Point(273, 6);
            this.portText.Name = "portText";
            this.portText.Size = new System.Drawing.Size(100, 20);
            this.portText.TabIndex = 1;
            this.portText.Text = "9050";
            // 
            // port
            // 
            this.port.AutoSize = true;
            this.port.Location = new System.Drawing.Point(227, 9);
            this.port.Name = "port";
            this.port.Size = new System.Drawing.Size(30, 13);
            this.port.TabIndex = 2;
            this.port.Text = "Port ";
            // 
            // host
            // 
            this.host.AutoSize = true;
            this.host.Location = new System.Drawing.Point(33, 9);
            this.host.Name = "host";
            this.host.Size = new System.Drawing.Size(29, 13);
            this.host.TabIndex = 3;
            this.host.Text = "Host";
            // 
            // name
            // 
            this.name.AutoSize = true;
            this.name.Location = new System.Drawing.Point(405, 9);
            this.name.Name = "name";
            this.name.Size = new System.Drawing.Size(34, 13);
            this.name.TabIndex = 4;
            this.name.Text = "Name";
            // 
            // nameText
            // 
            this.nameText.Location = new System.Drawing.Point(462, 6);
            this.nameText.Name = "nameText";
            this.nameText.Size = new System.Drawing.Size(100, 20);
            this.nameText.TabIndex = 5;
            this.nameText.Text = "Player";
            // 
            // join_guesser
            // 
            this.join_guesser.Location = new System.Drawing.Point(495, 267);
            this.join_guesser.Name = "join_guesser";
            this.join_guesser.Size = new System.Drawing.Size(100, 26);
            this.join_guesser.TabIndex = 6;
            this.join_guesser.Text = "Join - Guesser";
            this.join_guesser.UseVisualStyleBackColor = true;
            this.join_guesser.Click += new System.EventHandler(this.join_guesser_Click);
            // 
            // msgBox
            // 
            this.msgBox.Location = new System.Drawing.Point(12, 334);
            this.msgBox.Name = "msgBox";
            this.msgBox.Size = new System.Drawing.Size(466, 20);
            this.msgBox.TabIndex = 7;
            // 
            // send
            // 
            this.send.Location = new System.Drawing.Point(495, 331);
            this.send.Name = "send";
            this.send.Size = new System.Drawing.Size(100, 23);
            this.send.TabIndex = 8;
            this.send.Text = "GUESS!";
            this.send.UseVisualStyleBackColor = true;
            this.send.Click += new System.EventHandler(this.send_Click);
            // 
            // msgList
            // 
            this.msgList.Location = new System.Drawing.Point(12, 228);
            this.msgList.Multiline = true;
            this.msgList.Name = "msgList";
            this.msgList.Size = new System.Drawing.Size(466, 97);
            this.msgList.TabIndex = 9;
            // 
            // quitB
            // 
            this.quitB.Location = new System.Drawing.Point(495, 299);
            this.quitB.Name = "quitB";
            this.quitB.Size = new System.Drawing.Size(100, 26);
            this.quitB.TabIndex = 10;
            this.quitB.Text = "Quit";
            this.quitB.UseVisualStyleBackColor = true;
            this.quitB.Click += new System.EventHandler(this.quitB_Click);
            // 
            // join_drawer
            // 
            this.join_drawer.Location = new System.Drawing.Point(495, 236);
            this.join_drawer.Name = "join_drawer";
            this.join_drawer.Size = new System.Drawing.Size(100, 25);
            this.join_drawer.TabIndex = 11;
            this.join_drawer.Text = "Join - Drawer";
            this.join_drawer.UseVisualStyleBackColor = true;
            this.join_drawer.Click += new System.EventHandler(this.join_drawer_Click);
            // 
            // thePanel
            // 
            this.thePanel.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.thePanel.Cursor = System.Windows.Forms.Cursors.Cross;
            this.thePanel.Location = new System.Drawing.Point(12, 40);
            this.thePanel.Margin = new System.Windows.Forms.Padding(0);
            this.thePanel.Name = "thePanel";
            this.thePanel.Size = new System.Drawing.Size(583, 174);
            this.thePanel.TabIndex = 12;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(607, 366);
            this.Controls.Add(this.thePanel);
            this.Controls.Add(this.join_drawer);
            this.Controls.Add(this.quitB);
            this.Controls.Add(this.msgList);
            this.Controls.Add(this.send);
            this.Controls.Add(this.msgBox);
            this.Controls.Add(this.join_guesser);
            this.Controls.Add(this.nameText);
            this.Controls.Add(this.name);
            this.Controls.Add(this.host);
            this.Controls.Add(this.port);
            this.Controls.Add(this.portText);
            this.Controls.Add(this.hostText);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox hostText;
        private System.Windows.Forms.TextBox portText;
        private System.Windows.Forms.Label port;
        private System.Windows.Forms.Label host;
        private System.Windows.Forms.Label name;
        private System.Windows.Forms.TextBox nameText;
        private System.Windows.Forms.Button join_guesser;
        private System.Windows.Forms.TextBox msgBox;
        private System.Windows.Forms.Button send;
        private System.Windows.Forms.TextBox msgList;
        private System.Windows.Forms.Button quitB;
        private System.Windows.Forms.Button join_drawer;
        internal MyPanel thePanel;
    }
}
