namespace WindowsApplication1 {
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Drawing;

    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    internal class allmounts : global::System.Windows.Forms.Form {
        private static System.Timers.Timer SocketTimer;
        private static System.Net.Sockets.TcpListener serverSocket;
        private static System.Net.Sockets.TcpClient clientSocket;
        private static string received = "";

        public delegate void MoveVert(float pos);
        public MoveVert MoveVDel;

        public delegate void GetVert(ref float pos);
        public GetVert GetVDel;

        public delegate void MoveRot(float pos);
        public MoveRot MoveRDel;

        public delegate void GetRot(ref float pos);
        public GetRot GetRDel;

        public delegate void MoveHor(float pos);
        public MoveHor MoveHDel;

        public delegate void GetHor(ref float pos);
        public GetHor GetHDel;

        public allmounts() {

            // This call is required by the designer.
            InitializeComponent();
            MoveVDel = new MoveVert(MoveVertMethod);
            GetVDel = new GetVert(GetVertMethod);
            MoveRDel = new MoveRot(MoveRotMethod);
            GetRDel = new GetRot(GetRotMethod);
            MoveHDel = new MoveHor(MoveHorMethod);
            GetHDel = new GetHor(GetHorMethod);

            AxMG17Motor1.HWSerialNum = 90826173;
            AxMG17Motor2.HWSerialNum = 90826172;
            AxMG17Motor3.HWSerialNum = 45824327;
            
            AxMG17Motor1.StartCtrl();
            AxMG17Motor2.StartCtrl();
            AxMG17Motor3.StartCtrl();

            System.Net.IPAddress localHost;
            int port = 8887;
            localHost = System.Net.IPAddress.Parse("127.0.0.1");
            serverSocket = new System.Net.Sockets.TcpListener(localHost, port);
            serverSocket.Start();
             
            SocketTimer = new System.Timers.Timer(500);
            SocketTimer.Interval = 500;
            SocketTimer.AutoReset = false;
            SocketTimer.Enabled = true;
            SocketTimer.Start();
            SocketTimer.Elapsed += SocketTimedEvent;

        }

        private void AxMG17Motor2_Enter(object sender, EventArgs e) {

        }

        //function calls
        public void MoveVertMethod(float pos) {
            AxMG17Motor1.SetAbsMovePos(0, pos);
            AxMG17Motor1.MoveAbsolute(0, true);
        }

        public void GetVertMethod(ref float pos) {
            AxMG17Motor1.GetPosition(0, ref pos);
        }

        public void MoveRotMethod(float pos) {
            AxMG17Motor2.SetAbsMovePos(0, pos);
            AxMG17Motor2.MoveAbsolute(0, true);
        }

        public void GetRotMethod(ref float pos) {
            AxMG17Motor2.GetPosition(0, ref pos);
        }
        public void MoveHorMethod(float pos) {
            AxMG17Motor3.SetAbsMovePos(0, pos);
            AxMG17Motor3.MoveAbsolute(0, true);
        }
        public void GetHorMethod(ref float pos) {
            AxMG17Motor3.GetPosition(0, ref pos);
        }

        public void SocketTimedEvent(System.Object source, System.Timers.ElapsedEventArgs e) {
            if (clientSocket == null && serverSocket.Pending()) {
                clientSocket = serverSocket.AcceptTcpClient();
            }
            if (clientSocket != null && clientSocket.Available > 0) {
                string message;
                System.Net.Sockets.NetworkStream messageRead = clientSocket.GetStream();
                Byte[] messageCharacters = new Byte[10025];
                int count = messageRead.Read(messageCharacters, 0, messageCharacters.Length);
                received += System.Text.Encoding.ASCII.GetString(messageCharacters, 0, count);
                int end;
                while ((end = received.IndexOf("$")) >= 0) {
                    message = received.Substring(0, end);
                    received = received.Substring(end + 1);

                    float pos;
                    if (message.Contains("MOVEVERT")) {
                        if (TryGetPosition(message.Split(' '), out pos)) {
                            Invoke(MoveVDel,pos);
                        }
                    } else if (message.Contains("MOVEHOR")) {
                        if (TryGetPosition(message.Split(' '), out pos)) {
                            Invoke(MoveHDel,pos);
                        }
                    } else if (message.Contains("MOVEROT")) {
                        if (TryGetPosition(message.Split(' '), out pos)) {
                            Invoke(MoveRDel,pos);
                        }
                    }
                }
            }
            SocketTimer.Start();
        }

        private static bool TryGetPosition(string[] parts, out float pos) {
            pos = 0;
            if (parts.Length < 2 || !float.TryParse(parts[1], out pos)) {
                return false;
            }
            return !float.IsNaN(pos) && !float.IsInfinity(pos);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing) {
            try {
                if (disposing && components != null) {
                    components.Dispose();
                }
                if (disposing) {
                    SocketTimer.Dispose();
                    serverSocket.Stop();
                    if (clientSocket != null) {
                        clientSocket.Close();
                    }
                }
            } finally {
                base.Dispose(disposing);
            }
        }
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(allmounts));
            this.AxMG17Motor1 = new AxMG17MotorLib.AxMG17Motor();
            this.AxMG17Motor2 = new AxMG17MotorLib.AxMG17Motor();
            this.AxMG17Motor3 = new AxMG17MotorLib.AxMG17Motor();
            ((System.ComponentModel.ISupportInitialize)(this.AxMG17Motor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AxMG17Motor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AxMG17Motor3)).BeginInit();
            this.SuspendLayout();
            // 
            // AxMG17Motor1
            // 
            this.AxMG17Motor1.Enabled = true;
            this.AxMG17Motor1.Location = new System.Drawing.Point(12, 12);
            this.AxMG17Motor1.Name = "AxMG17Motor1";
            this.AxMG17Motor1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("AxMG17Motor1.OcxState")));
            this.AxMG17Motor1.Size = new System.Drawing.Size(413, 266);
            this.AxMG17Motor1.TabIndex = 0;
            // 
            // AxMG17Motor2
            // 
            this.AxMG17Motor2.Enabled = true;
            this.AxMG17Motor2.Location = new System.Drawing.Point(431, 12);
            this.AxMG17Motor2.Name = "AxMG17Motor2";
            this.AxMG17Motor2.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("AxMG17Motor2.OcxState")));
            this.AxMG17Motor2.Size = new System.Drawing.Size(456, 266);
            this.AxMG17Motor2.TabIndex = 1;
            this.AxMG17Motor2.Enter += new System.EventHandler(this.AxMG17Motor2_Enter);
            // 
            // AxMG17Motor3
            // 
            this.AxMG17Motor3.Enabled = true;
            this.AxMG17Motor3.Location = new System.Drawing.Point(12, 284);
            this.AxMG17Motor3.Name = "AxMG17Motor3";
            this.AxMG17Motor3.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("AxMG17Motor3.OcxState")));
            this.AxMG17Motor3.Size = new System.Drawing.Size(413, 298);
            this.AxMG17Motor3.TabIndex = 2;
            // 
            // allmounts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(933, 611);
            this.Controls.Add(this.AxMG17Motor3);
            this.Controls.Add(this.AxMG17Motor2);
            this.Controls.Add(this.AxMG17Motor1);
            this.Name = "Form1";
            this.Text = "Form1";
            ((System.ComponentModel.ISupportInitialize)(this.AxMG17Motor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AxMG17Motor2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AxMG17Motor3)).EndInit();
            this.ResumeLayout(false);

        }
        internal AxMG17MotorLib.AxMG17Motor AxMG17Motor1;
        internal AxMG17MotorLib.AxMG17Motor AxMG17Motor2;
        internal AxMG17MotorLib.AxMG17Motor AxMG17Motor3;
    }
}
