/*
 * A modal dialog with twenty check boxes lets the user pick chart points, each coded as an integer
 * from 0 to 19. The caller passes in a list of codes, and on Load the matching boxes are ticked.
 * When OK is clicked, that same list object is cleared and refilled from the boxes. Cancel has no
 * handler, so the caller's list keeps its old contents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Astro {
    public class ChartOpts : Form {
        private IContainer components;
        private CheckBox Sun;
        private CheckBox Moon;
        private CheckBox Mercury;
        private CheckBox Venus;
        private CheckBox Mars;
        private CheckBox Jupiter;
        private CheckBox Saturn;
        private CheckBox Uranus;
        private CheckBox Neptune;
        private CheckBox Pluto;
        private CheckBox Ascendant;
        private CheckBox Midheaven;
        private CheckBox Vertex;
        private CheckBox Node;
        private CheckBox PFortune;
        private CheckBox Chiron;
        private CheckBox Ceres;
        private CheckBox Pallas;
        private CheckBox Juno;
        private CheckBox Vesta;
        private Button okButton;
        private Button cancelButton;
        /// <summary>
        /// The constructor replaces this initial list with the caller's list, so changes made here
        /// are visible to the caller.
        /// </summary>
        public List<int> olist = new List<int>();

        /// <summary>
        /// olst must not be null, because the Load handler reads its Count. Assigning it after
        /// InitializeComponent still works, since Load only fires once the form is shown.
        /// </summary>
        public ChartOpts(List<int> olst) {
            InitializeComponent();
            olist = olst;
        }

        /// <summary>
        /// This only ticks boxes and never unticks them; codes outside 0 to 19 are ignored, and a
        /// duplicate just ticks the same box again.
        /// </summary>
        void ChartOpts_Load(object sender, EventArgs e) {
            for (int c = 0; c < olist.Count; c++) {
                if (olist[c] == 0) { Sun.Checked = true; }
                if (olist[c] == 1) { Moon.Checked = true; }
                if (olist[c] == 2) { Mercury.Checked = true; }
                if (olist[c] == 3) { Venus.Checked = true; }
                if (olist[c] == 4) { Mars.Checked = true; }
                if (olist[c] == 5) { Jupiter.Checked = true; }
                if (olist[c] == 6) { Saturn.Checked = true; }
                if (olist[c] == 7) { Uranus.Checked = true; }
                if (olist[c] == 8) { Neptune.Checked = true; }
                if (olist[c] == 9) { Pluto.Checked = true; }
                if (olist[c] == 10) { Ascendant.Checked = true; }
                if (olist[c] == 11) { Midheaven.Checked = true; }
                if (olist[c] == 12) { Vertex.Checked = true; }
                if (olist[c] == 13) { Node.Checked = true; }
                if (olist[c] == 14) { PFortune.Checked = true; }
                if (olist[c] == 15) { Chiron.Checked = true; }
                if (olist[c] == 16) { Ceres.Checked = true; }
                if (olist[c] == 17) { Pallas.Checked = true; }
                if (olist[c] == 18) { Juno.Checked = true; }
                if (olist[c] == 19) { Vesta.Checked = true; }
            }
        }

        /// <summary>
        /// The list is rebuilt in code order, which removes duplicates and sorts it: {5, 0, 5} left
        /// unedited comes back as {0, 5}. Pressing Enter also runs this, through AcceptButton.
        /// </summary>
        void OkButton(object sender, EventArgs e) {
            olist.Clear();
            if (Sun.Checked) { olist.Add(0); }
            if (Moon.Checked) { olist.Add(1); }
            if (Mercury.Checked) { olist.Add(2); }
            if (Venus.Checked) { olist.Add(3); }
            if (Mars.Checked) { olist.Add(4); }
            if (Jupiter.Checked) { olist.Add(5); }
            if (Saturn.Checked) { olist.Add(6); }
            if (Uranus.Checked) { olist.Add(7); }
            if (Neptune.Checked) { olist.Add(8); }
            if (Pluto.Checked) { olist.Add(9); }
            if (Ascendant.Checked) { olist.Add(10); }
            if (Midheaven.Checked) { olist.Add(11); }
            if (Vertex.Checked) { olist.Add(12); }
            if (Node.Checked) { olist.Add(13); }
            if (PFortune.Checked) { olist.Add(14); }
            if (Chiron.Checked) { olist.Add(15); }
            if (Ceres.Checked) { olist.Add(16); }
            if (Pallas.Checked) { olist.Add(17); }
            if (Juno.Checked) { olist.Add(18); }
            if (Vesta.Checked) { olist.Add(19); }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OkButton is wired to the OK click and ChartOpts_Load to Load; each button's DialogResult
        /// closes the dialog.
        /// </summary>
        void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChartOpts));
            Sun = new CheckBox();
            Moon = new CheckBox();
            Mercury = new CheckBox();
            Venus = new CheckBox();
            Mars = new CheckBox();
            Jupiter = new CheckBox();
            Saturn = new CheckBox();
            Uranus = new CheckBox();
            Neptune = new CheckBox();
            Pluto = new CheckBox();
            Ascendant = new CheckBox();
            Midheaven = new CheckBox();
            Vertex = new CheckBox();
            Node = new CheckBox();
            PFortune = new CheckBox();
            Chiron = new CheckBox();
            Ceres = new CheckBox();
            Pallas = new CheckBox();
            Juno = new CheckBox();
            Vesta = new CheckBox();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            Sun.AutoSize = true;
            Sun.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Sun.Location = new Point(12, 12);
            Sun.Name = "Sun";
            Sun.Size = new Size(48, 17);
            Sun.TabIndex = 0;
            Sun.Text = "Sun";
            Sun.UseVisualStyleBackColor = true;
            Moon.AutoSize = true;
            Moon.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Moon.Location = new Point(12, 35);
            Moon.Name = "Moon";
            Moon.Size = new Size(57, 17);
            Moon.TabIndex = 1;
            Moon.Text = "Moon";
            Moon.UseVisualStyleBackColor = true;
            Mercury.AutoSize = true;
            Mercury.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Mercury.Location = new Point(12, 58);
            Mercury.Name = "Mercury";
            Mercury.Size = new Size(71, 17);
            Mercury.TabIndex = 2;
            Mercury.Text = "Mercury";
            Mercury.UseVisualStyleBackColor = true;
            Venus.AutoSize = true;
            Venus.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Venus.Location = new Point(12, 81);
            Venus.Name = "Venus";
            Venus.Size = new Size(61, 17);
            Venus.TabIndex = 3;
            Venus.Text = "Venus";
            Venus.UseVisualStyleBackColor = true;
            Mars.AutoSize = true;
            Mars.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Mars.Location = new Point(12, 104);
            Mars.Name = "Mars";
            Mars.Size = new Size(53, 17);
            Mars.TabIndex = 4;
            Mars.Text = "Mars";
            Mars.UseVisualStyleBackColor = true;
            Jupiter.AutoSize = true;
            Jupiter.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Jupiter.Location = new Point(12, 127);
            Jupiter.Name = "Jupiter";
            Jupiter.Size = new Size(64, 17);
            Jupiter.TabIndex = 5;
            Jupiter.Text = "Jupiter";
            Jupiter.UseVisualStyleBackColor = true;
            Saturn.AutoSize = true;
            Saturn.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Saturn.Location = new Point(12, 150);
            Saturn.Name = "Saturn";
            Saturn.Size = new Size(63, 17);
            Saturn.TabIndex = 6;
            Saturn.Text = "Saturn";
            Saturn.UseVisualStyleBackColor = true;
            Uranus.AutoSize = true;
            Uranus.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Uranus.Location = new Point(12, 173);
            Uranus.Name = "Uranus";
            Uranus.Size = new Size(66, 17);
            Uranus.TabIndex = 7;
            Uranus.Text = "Uranus";
            Uranus.UseVisualStyleBackColor = true;
            Neptune.AutoSize = true;
            Neptune.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Neptune.Location = new Point(12, 196);
            Neptune.Name = "Neptune";
            Neptune.Size = new Size(74, 17);
            Neptune.TabIndex = 8;
            Neptune.Text = "Neptune";
            Neptune.UseVisualStyleBackColor = true;
            Pluto.AutoSize = true;
            Pluto.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Pluto.Location = new Point(12, 219);
            Pluto.Name = "Pluto";
            Pluto.Size = new Size(55, 17);
            Pluto.TabIndex = 9;
            Pluto.Text = "Pluto";
            Pluto.UseVisualStyleBackColor = true;
            Ascendant.AutoSize = true;
            Ascendant.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Ascendant.Location = new Point(121, 12);
            Ascendant.Name = "Ascendant";
            Ascendant.Size = new Size(86, 17);
            Ascendant.TabIndex = 10;
            Ascendant.Text = "Ascendant";
            Ascendant.UseVisualStyleBackColor = true;
            Midheaven.AutoSize = true;
            Midheaven.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Midheaven.Location = new Point(121, 35);
            Midheaven.Name = "Midheaven";
            Midheaven.Size = new Size(88, 17);
            Midheaven.TabIndex = 11;
            Midheaven.Text = "Midheaven";
            Midheaven.UseVisualStyleBackColor = true;
            Vertex.AutoSize = true;
            Vertex.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Vertex.Location = new Point(121, 58);
            Vertex.Name = "Vertex";
            Vertex.Size = new Size(62, 17);
            Vertex.TabIndex = 12;
            Vertex.Text = "Vertex";
            Vertex.UseVisualStyleBackColor = true;
            Node.AutoSize = true;
            Node.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Node.Location = new Point(121, 81);
            Node.Name = "Node";
            Node.Size = new Size(56, 17);
            Node.TabIndex = 13;
            Node.Text = "Node";
            Node.UseVisualStyleBackColor = true;
            PFortune.AutoSize = true;
            PFortune.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            PFortune.Location = new Point(121, 104);
            PFortune.Name = "PFortune";
            PFortune.Size = new Size(81, 17);
            PFortune.TabIndex = 14;
            PFortune.Text = "P.Fortune";
            PFortune.UseVisualStyleBackColor = true;
            Chiron.AutoSize = true;
            Chiron.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Chiron.Location = new Point(121, 127);
            Chiron.Name = "Chiron";
            Chiron.Size = new Size(62, 17);
            Chiron.TabIndex = 15;
            Chiron.Text = "Chiron";
            Chiron.UseVisualStyleBackColor = true;
            Ceres.AutoSize = true;
            Ceres.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Ceres.Location = new Point(121, 150);
            Ceres.Name = "Ceres";
            Ceres.Size = new Size(58, 17);
            Ceres.TabIndex = 16;
            Ceres.Text = "Ceres";
            Ceres.UseVisualStyleBackColor = true;
            Pallas.AutoSize = true;
            Pallas.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Pallas.Location = new Point(121, 173);
            Pallas.Name = "Pallas";
            Pallas.Size = new Size(60, 17);
            Pallas.TabIndex = 17;
            Pallas.Text = "Pallas";
            Pallas.UseVisualStyleBackColor = true;
            Juno.AutoSize = true;
            Juno.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Juno.Location = new Point(121, 196);
            Juno.Name = "Juno";
            Juno.Size = new Size(53, 17);
            Juno.TabIndex = 18;
            Juno.Text = "Juno";
            Juno.UseVisualStyleBackColor = true;
            Vesta.AutoSize = true;
            Vesta.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Vesta.Location = new Point(121, 219);
            Vesta.Name = "Vesta";
            Vesta.Size = new Size(58, 17);
            Vesta.TabIndex = 19;
            Vesta.Text = "Vesta";
            Vesta.UseVisualStyleBackColor = true;
            okButton.DialogResult = DialogResult.OK;
            okButton.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            okButton.Location = new Point(12, 251);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 20;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(OkButton);
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            cancelButton.Location = new Point(121, 251);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 21;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new Size(220, 290);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(Vesta);
            Controls.Add(Juno);
            Controls.Add(Pallas);
            Controls.Add(Ceres);
            Controls.Add(Chiron);
            Controls.Add(PFortune);
            Controls.Add(Node);
            Controls.Add(Vertex);
            Controls.Add(Midheaven);
            Controls.Add(Ascendant);
            Controls.Add(Pluto);
            Controls.Add(Neptune);
            Controls.Add(Uranus);
            Controls.Add(Saturn);
            Controls.Add(Jupiter);
            Controls.Add(Mars);
            Controls.Add(Venus);
            Controls.Add(Mercury);
            Controls.Add(Moon);
            Controls.Add(Sun);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ChartOpts";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Chart Options";
            Load += new EventHandler(ChartOpts_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
