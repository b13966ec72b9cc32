// Stand-in for the motor controller's ActiveX control (AxMG17MotorLib), whose
// device and Windows-only driver are not here. It is a plain Label that shows
// its serial number and keeps the position it was last moved to.
namespace AxMG17MotorLib {
    using System.ComponentModel;
    using System.Windows.Forms;

    public class AxMG17Motor : Label, ISupportInitialize {
        private float targetPosition;
        private float position;

        public int HWSerialNum { get; set; }

        public AxHost.State OcxState { get; set; }

        public void BeginInit() {
        }

        public void EndInit() {
        }

        public void StartCtrl() {
            ShowState();
        }

        public void SetAbsMovePos(int channel, float position) {
            targetPosition = position;
        }

        public void MoveAbsolute(int channel, bool wait) {
            position = targetPosition;
            ShowState();
        }

        public void GetPosition(int channel, ref float position) {
            position = this.position;
        }

        private void ShowState() {
            Text = "Motor " + HWSerialNum + ": position " + position;
        }
    }
}
