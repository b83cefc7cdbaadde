/*
 * Shows one or two sets of chart data in a window with three tabs (chart, aspects, text summary)
 * and can print the chart and aspects onto a page. The constructors copy the object and aspect
 * lists and record which chart type to show. Each paint handler reads the current control size,
 * loads the glyph font file, and dispatches on ctype to an AstroLib drawing or text routine. ctype
 * 0 uses inf alone; 1 and 2 pass inf2 as the second data set; above 2 derive the second set with
 * CalcProgDt(inf, inf2, ctype). Printing draws each half into one reused bitmap and copies it onto
 * the page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Astro {
   public class ChartWin : Form {

      // External Links
      public AstroLib alib = new AstroLib ();

      // Collections
      public List<int> olist = new List<int>();
      public List<int> alist = new List<int>();

      // Member Variables
      public TInfo inf, inf2; public int htype, ctype, usedb; public Font aFont;
      private System.ComponentModel.IContainer components; private PictureBox ChtPic; public PrintDocument Printdoc;
      private TabControl ChartTabs; private TabPage ChartPg, AspectPg, SummaryPg;
      private PictureBox AspPic; private PictureBox SummPic;

      // ******** Object Procedures ******** //
      public ChartWin (TInfo info, List<int> oblist, List<int> asplst, int HsType, int UseDb, Font fnt) {
         // InitializeComponent runs first so the picture boxes exist before any paint; inf2 stays
         // null here, which is fine because ctype 0 never reads it.
         InitializeComponent (); inf = info; htype = HsType; ctype = 0; usedb = UseDb; aFont = fnt;
         for (int j = 0; j < oblist.Count; j++) {olist.Add (oblist[j]);}
         for (int k = 0; k < asplst.Count; k++) {alist.Add (asplst[k]);}}

      /// <summary>
      /// Two-data constructor; ChType is stored as given, so any value above 2 takes the
      /// derived-date path.
      /// </summary>
      public ChartWin (TInfo info, TInfo info2, List<int> oblist, List<int> asplst, int HsType, int ChType, int UseDb, Font fnt) {
         InitializeComponent (); inf = info; inf2 = info2; htype = HsType; ctype = ChType; usedb = UseDb; aFont = fnt;
         for (int j = 0; j < oblist.Count; j++) {olist.Add (oblist[j]);}
         for (int k = 0; k < asplst.Count; k++) {alist.Add (asplst[k]);}}

      protected override void OnResize (EventArgs e) {
         // Refresh repaints everything at once because each paint handler measures its picture box
         // when it runs.
         ChartTabs.Width = this.Right; ChartTabs.Height = this.Bottom; this.Refresh ();}

   // ******** Event Procedures ******** //
      private void ChtPic_Paint (object sender, PaintEventArgs e) {
         // scrhite is the picture height less a 3 px margin and is passed as the chart size. picwid
         // is the full width.
         Graphics g = e.Graphics; int scrhite = ChtPic.Bottom - 3; int picwid = ChtPic.Right;
         // The font file is loaded by relative name on every paint, so it is resolved against the
         // current working directory; Families[0] assumes the file was added.
         PrivateFontCollection pfc = new PrivateFontCollection ();
         pfc.AddFontFile ("Astrobet.ttf");
         FontFamily ffam = pfc.Families[0];
         // Splits the drawing height into olist.Count + 22 text rows; e.g. a 429 px box gives
         // scrhite 426, and 10 objects give 426 / 32 = 13 px by integer division.
         int hite = scrhite / (olist.Count + 22); Font fFont = new Font (ffam, hite, FontStyle.Bold, GraphicsUnit.Pixel);
         SolidBrush sb = new SolidBrush (Color.Black);
         // The wheel is drawn first, then its text block is laid over the top-left corner.
         if (ctype == 0) {alib.MkCht (ffam, g, olist, alist, htype, inf, picwid, scrhite); g.DrawString (alib.MkChtStr (inf, olist, alist, htype, 0), fFont, sb, 0, 0);}
         // The second data set's text starts at 80% of the width; for a 778 px box that is x =
         // 622.4.
         if (ctype == 1) {alib.MkCht2 (ffam, g, olist, alist, htype, inf, inf2, picwid, scrhite); g.DrawString (alib.MkChtStr (inf, olist, alist, htype, 1), fFont, sb, 0, 0); g.DrawString (alib.MkCht2Str (inf2, inf2, olist, alist, htype, 1), fFont, sb, (float)(picwid * 0.8), 0);}
         if (ctype == 2) {alib.MkCht2 (ffam, g, olist, alist, htype, inf, inf2, picwid, scrhite); g.DrawString (alib.MkChtStr (inf, olist, alist, htype, 2), fFont, sb, 0, 0); g.DrawString (alib.MkCht2Str (inf2, inf2, olist, alist, htype, 2), fFont, sb, (float)(picwid * 0.8), 0);}
         // CalcProgDt is called twice with the same arguments, once for the wheel and once for its
         // text.
         if (ctype > 2) {alib.MkCht2 (ffam, g, olist, alist, htype, inf, alib.CalcProgDt (inf, inf2, ctype), picwid, scrhite); g.DrawString (alib.MkChtStr (inf, olist, alist, htype, ctype), fFont, sb, 0, 0); g.DrawString (alib.MkCht2Str (alib.CalcProgDt (inf, inf2, ctype), inf2, olist, alist, htype, ctype), fFont, sb, (float)(picwid * 0.8), 0);}
         // The font family comes from pfc, so the collection is disposed after the font built from
         // it.
         fFont.Dispose (); sb.Dispose (); pfc.Dispose ();}

      private void AspPic_Paint (object sender, PaintEventArgs e) {
         Graphics g = e.Graphics;
         PrivateFontCollection pfc = new PrivateFontCollection ();
         pfc.AddFontFile ("Astrobet.ttf");
         FontFamily ffam = pfc.Families[0];
         // The aspect tab keeps a 2 px bottom margin rather than the chart's 3 px.
         int scrhite = AspPic.Bottom - 2; int picwid = AspPic.Right;
         // Same ctype dispatch as the chart tab, but only the aspect drawing is made and no text
         // is overlaid.
         if (ctype == 0) {alib.MkAsp (ffam, g, olist, alist, htype, inf, picwid, scrhite);}
         if (ctype == 1) {alib.MkAsp2 (ffam, g, olist, alist, htype, inf, inf2, picwid, scrhite);}
         if (ctype == 2) {alib.MkAsp2 (ffam, g, olist, alist, htype, inf, inf2, picwid, scrhite);}
         if (ctype > 2) {alib.MkAsp2 (ffam, g, olist, alist, htype, inf, alib.CalcProgDt (inf, inf2, ctype), picwid, scrhite);}
         pfc.Dispose ();}

      private void SummPic_Paint (object sender, PaintEventArgs e) {
         Graphics g = e.Graphics;
         SolidBrush sb = new SolidBrush (Color.Black);
         StringFormat alf = new StringFormat (); alf.Alignment = StringAlignment.Near; alf.LineAlignment = StringAlignment.Near;
         string intpstr = "";
         // Only the single-data case has two sources: usedb 1 selects DInterpret, any other value
         // Interpret.
         if (ctype == 0) {if (usedb == 1) {intpstr = alib.DInterpret (inf, olist, alist, htype);} else {intpstr = alib.Interpret (inf, olist, alist, htype);}}
         if (ctype == 1) {intpstr = alib.Interpret1 (inf, inf2, olist, alist, htype);}
         if (ctype == 2) {intpstr = alib.Interpret2 (inf, inf2, olist, alist, htype);}
         if (ctype > 2) {intpstr = alib.Interpret3 (inf, alib.CalcProgDt (inf, inf2, ctype), inf2, olist, alist, htype, ctype);}
         // The box height depends only on aFont, e.g. size 8.25 gives 500 × 11.75 = 5875 px, so
         // every paint after the first sets the same value; the summary page scrolls over it.
         SummPic.Height = (int)(500.0 * (aFont.Size + 3.5)); g.DrawString (intpstr, aFont, sb, 0, 0, alf); sb.Dispose (); alf.Dispose ();}

      private void Printdoc_PrintPage (object sender, PrintPageEventArgs e) {
         // One 800×1000 bitmap serves both halves of the page and is cleared to white before each
         // drawing.
         Bitmap bmp = new Bitmap (800, 1000); Graphics g = Graphics.FromImage (bmp);
         PrivateFontCollection pfc = new PrivateFontCollection ();
         pfc.AddFontFile ("Astrobet.ttf");
         FontFamily ffam = pfc.Families[0];
         // Uses a fixed 500 px height instead of the screen size; with 10 objects the text is 500
         // / 32 = 15 px.
         int hite = 500 / (olist.Count + 22);
         Font font = new Font (ffam, hite, FontStyle.Bold, GraphicsUnit.Pixel);
         SolidBrush sb = new SolidBrush (Color.Black);
         // The chart half is copied to the page at (5, 5); the aspect half at (5, 540) lands below
         // the 500 px chart area.
         if (ctype == 0) {g.Clear (Color.White); alib.MkCht (ffam, g, olist, alist, htype, inf, 950, 500); g.DrawString (alib.MkChtStr (inf, olist, alist, htype, 0), font, sb, 3, 5);
                         e.Graphics.DrawImage (bmp, 5, 5); g.Clear (Color.White); alib.MkAsp (ffam, g, olist, alist, htype, inf, 800, 505); e.Graphics.DrawImage (bmp, 5, 540);}
         // The second text block at x = 640 is 80% of the 800 px bitmap, matching the screen
         // layout.
         if (ctype == 1) {g.Clear (Color.White); alib.MkCht2 (ffam, g, olist, alist, htype, inf, inf2, 780, 500); g.DrawString (alib.MkChtStr (inf, olist, alist, htype, 1), font, sb, 3, 5); g.DrawString (alib.MkCht2Str (inf2, inf2, olist, alist, htype, 1), font, sb, 640, 5);
                         e.Graphics.DrawImage (bmp, 5, 5); g.Clear (Color.White); alib.MkAsp2 (ffam, g, olist, alist, htype, inf, inf2, 800, 505); e.Graphics.DrawImage (bmp, 5, 540);}
         if (ctype == 2) {g.Clear (Color.White); alib.MkCht2 (ffam, g, olist, alist, htype, inf, inf2, 780, 500); g.DrawString (alib.MkChtStr (inf, olist, alist, htype, 2), font, sb, 3, 5); g.DrawString (alib.MkCht2Str (inf2, inf2, olist, alist, htype, 2), font, sb, 640, 5);
                         e.Graphics.DrawImage (bmp, 5, 5); g.Clear (Color.White); alib.MkAsp2 (ffam, g, olist, alist, htype, inf, inf2, 800, 505); e.Graphics.DrawImage (bmp, 5, 540);}
         if (ctype > 2) {g.Clear (Color.White); alib.MkCht2 (ffam, g, olist, alist, htype, inf, alib.CalcProgDt (inf, inf2, ctype), 780, 500); g.DrawString (alib.MkChtStr (inf, olist, alist, htype, ctype), font, sb, 3, 5); g.DrawString (alib.MkCht2Str (alib.CalcProgDt (inf, inf2, ctype), inf2, olist, alist, htype, ctype), font, sb, 640, 5);
                         e.Graphics.DrawImage (bmp, 5, 5); g.Clear (Color.White); alib.MkAsp2 (ffam, g, olist, alist, htype, inf, alib.CalcProgDt (inf, inf2, ctype), 800, 500); e.Graphics.DrawImage (bmp, 5, 540);}
         // All print-time GDI objects are released here, the bitmap's Graphics before the bitmap
         // itself.
         font.Dispose (); sb.Dispose (); g.Dispose (); bmp.Dispose (); pfc.Dispose ();}

      /// <summary>
      /// Standard form disposal: the designer container if present, then the base Form.
      /// </summary>
      protected override void Dispose (bool disposing) {if (disposing && (components != null)) {components.Dispose ();} base.Dispose (disposing);}

      #region Windows Form Designer generated code
      /// <summary>
      /// Builds a tab control docked to fill the form, one picture box per page with its Paint
      /// handler, and hooks PrintPage; Printdoc is public so callers start printing themselves.
      /// </summary>
      private void InitializeComponent () {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (ChartWin));
         this.ChtPic = new PictureBox ();
         this.Printdoc = new PrintDocument ();
         this.ChartTabs = new TabControl ();
         this.ChartPg = new TabPage ();
         this.AspectPg = new TabPage ();
         this.AspPic = new PictureBox ();
         this.SummaryPg = new TabPage ();
         this.SummPic = new PictureBox ();
         ((System.ComponentModel.ISupportInitialize)(this.ChtPic)).BeginInit ();
         // Layout is suspended while children are added and resumed once at the end so the tabs
         // lay out in a single pass.
         this.ChartTabs.SuspendLayout ();
         this.ChartPg.SuspendLayout ();
         this.AspectPg.SuspendLayout ();
         ((System.ComponentModel.ISupportInitialize)(this.AspPic)).BeginInit ();
         this.SummaryPg.SuspendLayout ();
         ((System.ComponentModel.ISupportInitialize)(this.SummPic)).BeginInit ();
         this.SuspendLayout ();
         // 
         // ChtPic
         // 
         this.ChtPic.BackColor = SystemColors.Window;
         this.ChtPic.Dock = DockStyle.Fill;
         this.ChtPic.Location = new Point (3, 3);
         this.ChtPic.Name = "ChtPic";
         this.ChtPic.Size = new Size (778, 429);
         this.ChtPic.SizeMode = PictureBoxSizeMode.StretchImage;
         this.ChtPic.TabIndex = 1;
         this.ChtPic.TabStop = false;
         this.ChtPic.Paint += new PaintEventHandler (this.ChtPic_Paint);
         // 
         // Printdoc
         // 
         this.Printdoc.PrintPage += new PrintPageEventHandler (this.Printdoc_PrintPage);
         // 
         // ChartTabs
         // 
         this.ChartTabs.Controls.Add (this.ChartPg);
         this.ChartTabs.Controls.Add (this.AspectPg);
         this.ChartTabs.Controls.Add (this.SummaryPg);
         this.ChartTabs.Dock = DockStyle.Fill;
         // Tab captions are bold; the summary page sets its own regular font below.
         this.ChartTabs.Font = new Font ("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.ChartTabs.Location = new Point (0, 0);
         this.ChartTabs.Name = "ChartTabs";
         this.ChartTabs.SelectedIndex = 0;
         this.ChartTabs.Size = new Size (792, 461);
         this.ChartTabs.TabIndex = 2;
         // 
         // ChartPg
         // 
         this.ChartPg.Controls.Add (this.ChtPic);
         this.ChartPg.Location = new Point (4, 22);
         this.ChartPg.Name = "ChartPg";
         // The 3 px padding matches each picture box's Location of (3, 3).
         this.ChartPg.Padding = new Padding(3);
         this.ChartPg.Size = new Size (784, 435);
         this.ChartPg.TabIndex = 0;
         this.ChartPg.Text = "Chart";
         this.ChartPg.UseVisualStyleBackColor = true;
         // 
         // AspectPg
         // 
         this.AspectPg.Controls.Add (this.AspPic);
         this.AspectPg.Location = new Point (4, 22);
         this.AspectPg.Name = "AspectPg";
         this.AspectPg.Padding = new Padding(3);
         this.AspectPg.Size = new Size (784, 435);
         this.AspectPg.TabIndex = 1;
         this.AspectPg.Text = "Aspects";
         this.AspectPg.UseVisualStyleBackColor = true;
         // 
         // AspPic
         // 
         this.AspPic.Dock = DockStyle.Fill;
         this.AspPic.Location = new Point (3, 3);
         this.AspPic.Name = "AspPic";
         this.AspPic.Size = new Size (778, 429);
         this.AspPic.TabIndex = 0;
         this.AspPic.TabStop = false;
         this.AspPic.Paint += new PaintEventHandler (this.AspPic_Paint);
         // 
         // SummaryPg
         // 
         this.SummaryPg.AutoScroll = true;
         this.SummaryPg.Controls.Add (this.SummPic);
         this.SummaryPg.Font = new Font ("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         this.SummaryPg.Location = new Point (4, 22);
         this.SummaryPg.Name = "SummaryPg";
         this.SummaryPg.Padding = new Padding(3);
         this.SummaryPg.Size = new Size (784, 435);
         this.SummaryPg.TabIndex = 2;
         this.SummaryPg.Text = "Summary";
         this.SummaryPg.UseVisualStyleBackColor = true;
         // 
         // SummPic
         // 
         this.SummPic.Dock = DockStyle.Top;
         this.SummPic.Location = new Point (3, 3);
         this.SummPic.Name = "SummPic";
         // The 2000 px height only lasts until the first paint resets it from aFont.
         this.SummPic.Size = new Size (761, 2000);
         this.SummPic.TabIndex = 0;
         this.SummPic.TabStop = false;
         this.SummPic.Paint += new PaintEventHandler (this.SummPic_Paint);
         // 
         // ChartWin
         // 
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.ClientSize = new Size (792, 461);
         this.Controls.Add (this.ChartTabs);
         // The icon is read from the form's resource file at construction.
         this.Icon = ((System.Drawing.Icon)(resources.GetObject ("$this.Icon")));
         // Keeps the form at least 400×200 so the paint handlers' height divisions stay above tiny
         // sizes.
         this.MinimumSize = new Size (400, 200);
         this.Name = "ChartWin";
         this.Text = "ChartWin";
         ((System.ComponentModel.ISupportInitialize)(this.ChtPic)).EndInit ();
         this.ChartTabs.ResumeLayout (false);
         this.ChartPg.ResumeLayout (false);
         this.AspectPg.ResumeLayout (false);
         ((System.ComponentModel.ISupportInitialize)(this.AspPic)).EndInit ();
         this.SummaryPg.ResumeLayout (false);
         ((System.ComponentModel.ISupportInitialize)(this.SummPic)).EndInit ();
         this.ResumeLayout (false);}
      #endregion
   }}
