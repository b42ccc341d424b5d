/*
 * Shows a title with animated trailing dots while caller-supplied work runs on a background
 * thread, then ends with a dialog result. Load sets the label, starts the BackgroundWorker, which
 * runs every OnRunning handler, and starts a 250 ms timer whose ticks hand label changes to the UI
 * thread through UpdateLabel. The worker's outcome or the cancel button sets DialogResult to OK,
 * Abort or Cancel, which closes the form when it is shown as a dialog. Closing the form disposes
 * the timer and the worker.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Fenbevel.UIFramework.Core;
using Fenbevel.UIFramework.Common;

using Timer = System.Timers.Timer;

namespace Fenbevel.UIFramework.ToolKits
{
    public class LoadingForm : Form
    {
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, so ticks
        /// must go through UpdateLabel.
        /// </summary>
        private Timer _Timer = new Timer();
        private string _Title = string.Empty;
        private event Running Running;

        private System.ComponentModel.IContainer components = null;
        private Label InfoLabel;
        private System.ComponentModel.BackgroundWorker LoadingBackgroundWorker;
        private Button CancelXButton;

        /// <summary>
        /// 构造函数
        /// </summary>
        public LoadingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 查询执行开始事件
        /// </summary>
        public event Running OnRunning
        {
            // Adds and removes handlers under a lock on this form, so subscribing from several
            // threads does not lose a handler.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                Running += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                Running -= value;
            }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }

        private void LoadingForm_Load(object sender, EventArgs e)
        {
            _Timer.Interval = 250;
            _Timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Elapsed);
            InfoLabel.Text = _Title + "...";
            LoadingBackgroundWorker.RunWorkerAsync();
            _Timer.Enabled = true;
        }

        /// <summary>
        /// Steps the dots through a four-tick cycle, one second per cycle; for title "Load":
        /// "Load..", then "Load...", then "Load", then "Load.".
        /// </summary>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Stopped during the update so that a slow Invoke does not overlap with the next
                // tick; if anything throws, the timer stays off.
                _Timer.Enabled = false;

                // A match at index 0 does not count, so with an empty title "..." matches the ".."
                // branch and stays "...".
                if (InfoLabel.Text.LastIndexOf("...") > 0)
                {
                    UpdateLabel(_Title);
                }
                else if (InfoLabel.Text.LastIndexOf("..") > 0)
                {
                    UpdateLabel(_Title + "...");
                }
                else if (InfoLabel.Text.LastIndexOf(".") > 0)
                {
                    UpdateLabel(_Title + "..");
                }
                else
                {
                    UpdateLabel(_Title + ".");
                }
                _Timer.Enabled = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 更新标签
        /// </summary>
        /// <param name="title">标题</param>
        public void UpdateLabel(string title)
        {
            // Invoke runs the assignment on the UI thread and waits; before the handle exists, the
            // update is dropped.
            Action<string> action = (str) => InfoLabel.Text = str;
            if (IsHandleCreated)
            {
                Invoke(action, title);
            }
        }

        private void LoadingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            _Timer.Dispose();
            LoadingBackgroundWorker.Dispose();
        }

        /// <summary>
        /// Runs on the worker thread; with no handlers it ends at once with OK.
        /// </summary>
        private void LoadingBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                if (Running != null)
                {
                    Running.Invoke();
                }
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception ex)
            {
                // The exception is shown as a message and the dialog ends with Abort instead of
                // OK.
                ShowDialogHelper.ShowError(ex.Message);
                this.DialogResult = System.Windows.Forms.DialogResult.Abort;
            }
        }

        private void CancelXButton_Click(object sender, EventArgs e)
        {
            _Timer.Enabled = false;
            // CancelAsync only sets CancellationPending; the form closes because DialogResult is
            // set.
            LoadingBackgroundWorker.CancelAsync();
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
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
            this.InfoLabel = new System.Windows.Forms.Label();
            this.LoadingBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.CancelXButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // InfoLabel
            // 
            this.InfoLabel.AutoSize = true;
            this.InfoLabel.Location = new System.Drawing.Point(12, 20);
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.Size = new System.Drawing.Size(41, 12);
            this.InfoLabel.TabIndex = 0;
            this.InfoLabel.Text = "label1";
            // 
            // LoadingBackgroundWorker
            // 
            this.LoadingBackgroundWorker.WorkerSupportsCancellation = true;
            this.LoadingBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.LoadingBackgroundWorker_DoWork);
            // 
            // CancelXButton
            // 
            this.CancelXButton.Location = new System.Drawing.Point(346, 38);
            this.CancelXButton.Name = "CancelXButton";
            this.CancelXButton.Size = new System.Drawing.Size(75, 23);
            this.CancelXButton.TabIndex = 1;
            this.CancelXButton.Text = "取消";
            this.CancelXButton.UseVisualStyleBackColor = true;
            this.CancelXButton.Click += new System.EventHandler(this.CancelXButton_Click);
            // 
            // LoadingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(429, 66);
            this.ControlBox = false;
            this.Controls.Add(this.CancelXButton);
            this.Controls.Add(this.InfoLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "加载提示";
            this.Load += new System.EventHandler(this.LoadingForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LoadingForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
