/*
 * A borderless pop-up form for picking a double within a NumericalRange, using a track bar with
 * 10000 positions and minus/plus buttons. The Value property converts between track bar positions
 * and range values, and writes the formatted result to an internal label and to a label supplied
 * by the caller. Pressing a button steps once at once and starts a 50 ms timer. After more than 10
 * ticks, each further tick repeats the step until the mouse is released.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaDor
{
    public partial class NumericalRangeControl : Form
    {
        private NumericalRange range_;
        private Label labelValue;
        private Label labelMax;
        private Button buttonMinus;
        private Panel panel2;
        private System.ComponentModel.IContainer components;
        private TrackBar trackBar;
        private Label textBox;
        private Label labelMin;
        private Timer timer;
        private Button buttonPlus;
        private Panel panel1;
        private bool isIncrement = true;
        private bool isAutomaticRepeatStarted;
        private int automaticRepeatCounter;


        /// <summary>
        /// Current value.
        /// </summary>
        public double Value
        {
            get
            {
                Object value;
                // Linear mapping from position to value, e.g. Min 0, Max 50, position 2500 of
                // 10000 gives 12.5; reading Value also updates textBox as a side effect.
                double val = range_.Min + trackBar.Value * (range_.Max - range_.Min) / trackBar.Maximum;
                value = val.ToString(range_.Format);
                textBox.Text = (string)value;
                // Parsing the formatted string returns the value rounded as displayed, not the raw
                // position value.
                return double.Parse((string)value);
            }
            set
            {
                value = range_.Validate(value);
                // Inverse mapping, truncated by the int cast, e.g. 12.5 in 0..50 gives 2500; the
                // result must lie within 0..Maximum or TrackBar rejects it.
                trackBar.Value = (int)(trackBar.Maximum * (value - range_.Min) / (range_.Max - range_.Min));
                var valueString = value.ToString(range_.Format);
                labelValue.Text = valueString;
                textBox.Text = valueString;
            }
        }


        /// <summary>
        /// Creates a new instance of the <see cref="NumericalRangeControl"/> class.
        /// </summary>
        /// <param name="range">The numeric range to display the label for</param>
        /// <param name="label">A thin label that is used to display the value during changes.</param>
        public NumericalRangeControl(NumericalRange range, Label label)
        {
            InitializeComponent();
            range_ = range;
            // InitializeComponent never creates textBox, so it always refers to the caller's
            // label.
            this.textBox = label;

            KeyPreview = false;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.None;

            //Set the outer bounds
            trackBar.Minimum = 0;
            // Overrides the designer's Maximum of 100 for finer resolution; SmallChange becomes
            // 1000.
            trackBar.Maximum = 10000;
            trackBar.SmallChange = trackBar.Maximum / 10;
            // One tick per Step, e.g. Step 5 in 0..50 gives a frequency of 1000.
            trackBar.TickFrequency = (int)(range.Step*trackBar.Maximum / (range.Max - range.Min));

            labelMin.Text = (range_.Min.ToString(range_.Format));
            labelMax.Text = (range_.Max.ToString(range_.Format));

            //Add events
            buttonMinus.MouseDown += new MouseEventHandler(buttonMinusPlus_MouseDown);
            buttonMinus.MouseUp += new MouseEventHandler(buttonMinusPlus_MouseUp);
            buttonPlus.MouseDown += new MouseEventHandler(buttonMinusPlus_MouseDown);
            buttonPlus.MouseUp += new MouseEventHandler(buttonMinusPlus_MouseUp);
        }

        private void buttonMinusPlus_MouseUp(object sender, MouseEventArgs e)
        {
            timer.Stop();
            isAutomaticRepeatStarted = false;
        }


        private void buttonMinusPlus_MouseDown(object sender, MouseEventArgs e)
        { 
            timer.Start();
            isAutomaticRepeatStarted = true;
            automaticRepeatCounter = 0;
            // Both buttons share this handler, so the sender alone decides the direction.
            isIncrement = (sender == this.buttonPlus);

            // The first step happens at once on press; the timer only handles held-down repeats.
            if (isIncrement)
                Value += range_.Step;
            else
                Value -= range_.Step;
        }
       
        private void trackBar_Scroll(object sender, EventArgs e)
        {
            // Reading Value here also refreshes textBox.
            labelValue.Text = (Value.ToString(range_.Format));
        }


        private void timer_Tick(object sender, EventArgs e)
        {
            if (isAutomaticRepeatStarted)
            {
                ++automaticRepeatCounter;

                // At a 50 ms interval, repeating starts after about 550 ms, then steps on every
                // tick.
                if (automaticRepeatCounter > 10)
                {
                    if (isIncrement)
                        Value += range_.Step;
                    else
                        Value -= range_.Step;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components owns the timer, so disposing it stops and releases the timer.
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            trackBar = new TrackBar();
            labelValue = new Label();
            labelMin = new Label();
            labelMax = new Label();
            timer = new Timer(components);
            buttonMinus = new Button();
            buttonPlus = new Button();
            panel1 = new Panel();
            panel2 = new Panel();
            ((System.ComponentModel.ISupportInitialize)this.trackBar).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // trackBar
            // 
            trackBar.Location = new System.Drawing.Point(35, 12);
            trackBar.Maximum = 100;
            trackBar.Name = "trackBar";
            trackBar.Size = new System.Drawing.Size(133, 45);
            trackBar.TabIndex = 0;
            trackBar.TickFrequency = 10;
            trackBar.Scroll += new System.EventHandler(trackBar_Scroll);
            // 
            // labelValue
            // 
            labelValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelValue.Location = new System.Drawing.Point(49, 44);
            labelValue.Name = "labelValue";
            labelValue.Size = new System.Drawing.Size(108, 13);
            labelValue.TabIndex = 3;
            labelValue.Text = "labelValue";
            labelValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            labelValue.UseMnemonic = false;
            // 
            // labelMin
            //  
            labelMin.AutoSize = true;
            labelMin.Location = new System.Drawing.Point(12, 44);
            labelMin.Name = "labelMin";
            labelMin.Size = new System.Drawing.Size(22, 13);
            labelMin.TabIndex = 4;
            labelMin.Text = "0";
            // 
            // labelMax
            // 
            labelMax.AutoSize = true;
            labelMax.Location = new System.Drawing.Point(174, 44);
            labelMax.Name = "labelMax";
            labelMax.Size = new System.Drawing.Size(22, 13);
            labelMax.TabIndex = 5;
            labelMax.Text = "100";
            labelMax.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // timer
            // 
            timer.Tick += new System.EventHandler(timer_Tick);
            timer.Interval = 50;
            // 
            // buttonMinus
            //                        
            buttonMinus.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            buttonMinus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            buttonMinus.Location = new System.Drawing.Point(12, 12);
            buttonMinus.Name = "buttonMinus";
            buttonMinus.Size = new System.Drawing.Size(22, 23);
            buttonMinus.TabIndex = 6;
            buttonMinus.Text = "-";
            buttonMinus.UseVisualStyleBackColor = true;
            // 
            // buttonPlus
            // 
            buttonPlus.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            buttonPlus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            buttonPlus.Location = new System.Drawing.Point(174, 12);
            buttonPlus.Name = "buttonPlus";
            buttonPlus.Size = new System.Drawing.Size(22, 23);
            buttonPlus.TabIndex = 7;
            buttonPlus.Text = "+";
            buttonPlus.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            panel1.Controls.Add(panel2);
            panel1.Location = new System.Drawing.Point(35, 14);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(132, 22);
            panel1.TabIndex = 8;
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.Color.DarkGray;
            panel2.Location = new System.Drawing.Point(5, 10);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(127, 2);
            panel2.TabIndex = 0;
            // 
            // NumericalRangeControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(215, 73);
            ControlBox = false;
            Controls.Add(panel1);
            Controls.Add(buttonPlus);
            Controls.Add(buttonMinus);
            Controls.Add(labelMax);
            Controls.Add(labelMin);
            Controls.Add(labelValue);
            Controls.Add(trackBar);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "NumericalRangeControl";
            ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)this.trackBar).EndInit();
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
