/*
 * Lets the user choose which of fifteen aspects are enabled, using integer codes 1 to 15 held in a
 * list shared with the caller. The constructor keeps the caller's list, and on Load each code in
 * it checks the matching box. The OK click handler clears that same list and refills it from the
 * checked boxes. Cancel has no handler, so it leaves the list as it was.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Astro
{
  public class AspectOpts : System.Windows.Forms.Form
    {
    /// <summary>
    /// The caller's list, not a copy. The initializer's empty list is replaced in the constructor.
    /// </summary>
    public List<int> alist = new List<int>();
    private IContainer components;
    private CheckBox Conjunction;
    private CheckBox Sextile;
    private CheckBox Square;
    private CheckBox Trine;
    private CheckBox Opposition;
    private CheckBox Semisextile;
    private CheckBox Semisquare;
    private CheckBox Sesquiquadrate;
    private CheckBox Quincunx;
    private CheckBox Quintile;
    private CheckBox Semiquintile;
    private CheckBox Septile;
    private CheckBox Biseptile;
    private CheckBox Biquintile;
    private CheckBox Triseptile;
    private Button okButton;
    private Button cancelButton;
    /// <summary>
    /// The passed list is mutated in place by OK, so the caller reads the result from its own list
    /// once the dialog closes.
    /// </summary>
    public AspectOpts(List<int> alst)
    {
      InitializeComponent();
      this.alist = alst;
    }
    /// <summary>
    /// Codes outside 1 to 15 are ignored, and duplicates just check the same box again. Boxes are
    /// only ever set, never cleared here.
    /// </summary>
    private void AspectOpts_Load(object sender, EventArgs e)
    {
      for (int index = 0; index < this.alist.Count; ++index)
      {
        if (this.alist[index] == 1)
          this.Conjunction.Checked = true;
        if (this.alist[index] == 2)
          this.Semisextile.Checked = true;
        if (this.alist[index] == 3)
          this.Semiquintile.Checked = true;
        if (this.alist[index] == 4)
          this.Semisquare.Checked = true;
        if (this.alist[index] == 5)
          this.Septile.Checked = true;
        if (this.alist[index] == 6)
          this.Sextile.Checked = true;
        if (this.alist[index] == 7)
          this.Quintile.Checked = true;
        if (this.alist[index] == 8)
          this.Square.Checked = true;
        if (this.alist[index] == 9)
          this.Biseptile.Checked = true;
        if (this.alist[index] == 10)
          this.Trine.Checked = true;
        if (this.alist[index] == 11)
          this.Sesquiquadrate.Checked = true;
        if (this.alist[index] == 12)
          this.Biquintile.Checked = true;
        if (this.alist[index] == 13)
          this.Quincunx.Checked = true;
        if (this.alist[index] == 14)
          this.Triseptile.Checked = true;
        if (this.alist[index] == 15)
          this.Opposition.Checked = true;
      }
    }
    /// <summary>
    /// The rebuild happens in fixed ascending code order, whatever order the input had. For
    /// example, Trine and Square checked gives [8, 10].
    /// </summary>
    private void OkButton(object sender, EventArgs e)
    {
      this.alist.Clear();
      if (this.Conjunction.Checked)
        this.alist.Add(1);
      if (this.Semisextile.Checked)
        this.alist.Add(2);
      if (this.Semiquintile.Checked)
        this.alist.Add(3);
      if (this.Semisquare.Checked)
        this.alist.Add(4);
      if (this.Septile.Checked)
        this.alist.Add(5);
      if (this.Sextile.Checked)
        this.alist.Add(6);
      if (this.Quintile.Checked)
        this.alist.Add(7);
      if (this.Square.Checked)
        this.alist.Add(8);
      if (this.Biseptile.Checked)
        this.alist.Add(9);
      if (this.Trine.Checked)
        this.alist.Add(10);
      if (this.Sesquiquadrate.Checked)
        this.alist.Add(11);
      if (this.Biquintile.Checked)
        this.alist.Add(12);
      if (this.Quincunx.Checked)
        this.alist.Add(13);
      if (this.Triseptile.Checked)
        this.alist.Add(14);
      if (!this.Opposition.Checked)
        return;
      this.alist.Add(15);
    }
    /// <summary>
    /// Releases the designer component container, if one was created, before the base form disposes
    /// its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }
    /// <summary>
    /// OK and Cancel carry DialogResult values, so clicking either closes the dialog; OK's Click
    /// handler runs as well.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (AspectOpts));
      Conjunction = new CheckBox();
      Sextile = new CheckBox();
      Square = new CheckBox();
      Trine = new CheckBox();
      Opposition = new CheckBox();
      Semisextile = new CheckBox();
      Semisquare = new CheckBox();
      Sesquiquadrate = new CheckBox();
      Quincunx = new CheckBox();
      Quintile = new CheckBox();
      Semiquintile = new CheckBox();
      Septile = new CheckBox();
      Biseptile = new CheckBox();
      Biquintile = new CheckBox();
      Triseptile = new CheckBox();
      this.okButton = new Button();
      this.cancelButton = new Button();
      SuspendLayout();
      Conjunction.AutoSize = true;
      Conjunction.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      Conjunction.Location = new Point(12, 12);
      Conjunction.Name = "Conjunction";
      Conjunction.Size = new Size(93, 17);
      Conjunction.TabIndex = 0;
      Conjunction.Text = "Conjunction";
      Conjunction.UseVisualStyleBackColor = true;
      Sextile.AutoSize = true;
      Sextile.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      Sextile.Location = new Point(12, 35);
      Sextile.Name = "Sextile";
      Sextile.Size = new Size(64, 17);
      Sextile.TabIndex = 1;
      Sextile.Text = "Sextile";
      Sextile.UseVisualStyleBackColor = true;
      Square.AutoSize = true;
      Square.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      Square.Location = new Point(12, 58);
      Square.Name = "Square";
      Square.Size = new Size(66, 17);
      Square.TabIndex = 2;
      Square.Text = "Square";
      Square.UseVisualStyleBackColor = true;
      Trine.AutoSize = true;
      Trine.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      Trine.Location = new Point(12, 81);
      Trine.Name = "Trine";
      Trine.Size = new Size(55, 17);
      Trine.TabIndex = 3;
      Trine.Text = "Trine";
      Trine.UseVisualStyleBackColor = true;
      Opposition.AutoSize = true;
      Opposition.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      Opposition.Location = new Point(12, 104);
      Opposition.Name = "Opposition";
      Opposition.Size = new Size(86, 17);
      Opposition.TabIndex = 4;
      Opposition.Text = "Opposition";
      Opposition.UseVisualStyleBackColor = true;
      Semisextile.AutoSize = true;
      Semisextile.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      Semisextile.Location = new Point(126, 12);
      Semisextile.Name = "Semisextile";
      Semisextile.Size = new Size(89, 17);
      Semisextile.TabIndex = 5;
      Semisextile.Text = "Semisextile";
      Semisextile.UseVisualStyleBackColor = true;
      Semisquare.AutoSize = true;
      Semisquare.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      Semisquare.Location = new Point(126, 35);
      Semisquare.Name = "Semisquare";
      Semisquare.Size = new Size(91, 17);
      Semisquare.TabIndex = 6;
      Semisquare.Text = "Semisquare";
      Semisquare.UseVisualStyleBackColor = true;
      Sesquiquadrate.AutoSize = true;
      Sesquiquadrate.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      Sesquiquadrate.Location = new Point(126, 58);
      Sesquiquadrate.Name = "Sesquiquadrate";
      Sesquiquadrate.Size = new Size(114, 17);
      Sesquiquadrate.TabIndex = 7;
      Sesquiquadrate.Text = "Sesquiquadrate";
      Sesquiquadrate.UseVisualStyleBackColor = true;
      Quincunx.AutoSize = true;
      Quincunx.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      Quincunx.Location = new Point(126, 81);
      Quincunx.Name = "Quincunx";
      Quincunx.Size = new Size(79, 17);
      Quincunx.TabIndex = 8;
      Quincunx.Text = "Quincunx";
      Quincunx.UseVisualStyleBackColor = true;
      Quintile.AutoSize = true;
      Quintile.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      Quintile.Location = new Point(126, 104);
      Quintile.Name = "Quintile";
      Quintile.Size = new Size(69, 17);
      Quintile.TabIndex = 9;
      Quintile.Text = "Quintile";
      Quintile.UseVisualStyleBackColor = true;
      Semiquintile.AutoSize = true;
      Semiquintile.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      Semiquintile.Location = new Point(251, 12);
      Semiquintile.Name = "Semiquintile";
      Semiquintile.Size = new Size(94, 17);
      Semiquintile.TabIndex = 10;
      Semiquintile.Text = "Semiquintile";
      Semiquintile.UseVisualStyleBackColor = true;
      Septile.AutoSize = true;
      Septile.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      Septile.Location = new Point(251, 35);
      Septile.Name = "Septile";
      Septile.Size = new Size(65, 17);
      Septile.TabIndex = 11;
      Septile.Text = "Septile";
      Septile.UseVisualStyleBackColor = true;
      Biseptile.AutoSize = true;
      Biseptile.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      Biseptile.Location = new Point(251, 58);
      Biseptile.Name = "Biseptile";
      Biseptile.Size = new Size(74, 17);
      Biseptile.TabIndex = 12;
      Biseptile.Text = "Biseptile";
      Biseptile.UseVisualStyleBackColor = true;
      Biquintile.AutoSize = true;
      Biquintile.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      Biquintile.Location = new Point(251, 81);
      Biquintile.Name = "Biquintile";
      Biquintile.Size = new Size(78, 17);
      Biquintile.TabIndex = 13;
      Biquintile.Text = "Biquintile";
      Biquintile.UseVisualStyleBackColor = true;
      Triseptile.AutoSize = true;
      Triseptile.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      Triseptile.Location = new Point(251, 104);
      Triseptile.Name = "Triseptile";
      Triseptile.Size = new Size(78, 17);
      Triseptile.TabIndex = 14;
      Triseptile.Text = "Triseptile";
      Triseptile.UseVisualStyleBackColor = true;
      this.okButton.DialogResult = DialogResult.OK;
      this.okButton.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.okButton.Location = new Point(73, 127);
      this.okButton.Name = "okButton";
      this.okButton.Size = new Size(75, 23);
      this.okButton.TabIndex = 15;
      this.okButton.Text = "OK";
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.Click += OkButton;
      this.cancelButton.DialogResult = DialogResult.Cancel;
      this.cancelButton.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.cancelButton.Location = new Point(188, 127);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new Size(75, 23);
      this.cancelButton.TabIndex = 16;
      this.cancelButton.Text = "Cancel";
      this.cancelButton.UseVisualStyleBackColor = true;
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(353, 165);
      Controls.Add((Control) this.cancelButton);
      Controls.Add((Control) this.okButton);
      Controls.Add((Control) Triseptile);
      Controls.Add((Control) Biquintile);
      Controls.Add((Control) Biseptile);
      Controls.Add((Control) Septile);
      Controls.Add((Control) Semiquintile);
      Controls.Add((Control) Quintile);
      Controls.Add((Control) Quincunx);
      Controls.Add((Control) Sesquiquadrate);
      Controls.Add((Control) Semisquare);
      Controls.Add((Control) Semisextile);
      Controls.Add((Control) Opposition);
      Controls.Add((Control) Trine);
      Controls.Add((Control) Square);
      Controls.Add((Control) Sextile);
      Controls.Add((Control) Conjunction);
      Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      Icon = (Icon) componentResourceManager.GetObject("$this.Icon");
      MaximizeBox = false;
      MinimizeBox = false;
      Name = nameof (AspectOpts);
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Aspect Options";
      Load += AspectOpts_Load;
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
