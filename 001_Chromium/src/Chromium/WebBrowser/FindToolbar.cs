/*
 * Builds a find bar along the bottom of a ChromiumWebBrowser, with a search box, Next, Previous
 * and Highlight All buttons, a result label and a close button. Button clicks and Enter in the box
 * call the browser's Find with the box text and MatchCase. The browser's find handler reports
 * back, and the label then shows the active match over the match count. Browser resize events
 * re-run the width-based layout through Invoke, using the same right-edge offsets the constructor
 * uses. The Visible property is shadowed so that showing or hiding can be requested from any
 * thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Chromium;
using Chromium.Event;

namespace Chromium.WebBrowser
{
	[DesignerCategory("")]
	public class FindToolbar : Control
	{
		/// <summary>
		/// Zero means no width has been recorded yet; ResizeTextBox seeds it on its first call.
		/// </summary>
		private int previousWidthResize = 0;
		/// <summary>
		/// Backing value for the shadowed Visible property, stored before base.Visible is changed.
		/// </summary>
		private bool visibleFindToolbar = false;

		private ChromiumWebBrowser Browser;
		private TextBox txtboxFind;
		private Button btnNext;
		private Button btnPrev;
		private Button btnHighlight;
		private Label lblResults;
		private Button btnClose;

		private ToolTip tooltip = new ToolTip();

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, string lParam);

		/// <summary>
		/// Initializes a new instance of the <see cref="FindToolbar"/> class.
		/// </summary>
		/// <param name="wb">The wb.</param>
		internal FindToolbar(ChromiumWebBrowser wb)
		{
			// The toolbar is 40 pixels tall and placed so its bottom edge meets the bottom of the
			// browser's bounds.
			int height = 40;

			this.Browser = wb;

			txtboxFind = new TextBox();
			btnNext = new Button();
			btnPrev = new Button();
			btnHighlight = new Button();
			lblResults = new Label();
			btnClose = new Button();

			// Layout is suspended while the child controls are sized and added, and resumed once
			// all six are in place.
			SuspendLayout();

			this.visibleFindToolbar = this.Visible;
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			this.Location = new System.Drawing.Point(0, wb.Bounds.Height - height);
			this.Size = new System.Drawing.Size(wb.Bounds.Width, height);
			this.BackColor = System.Drawing.SystemColors.Control;
			// Anchoring to bottom, left and right keeps the bar at the bottom and stretches it
			// with the parent's width.
			this.Anchor = ((AnchorStyles) (((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
			this.BringToFront();

			// txtboxFind
			this.txtboxFind.BackColor = System.Drawing.SystemColors.Window;
			this.txtboxFind.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			// Every child is positioned from the browser width W: the box runs from 6 to W-324,
			// then Next at W-319, Previous at W-240, Highlight All at W-159, the label at W-59 and
			// Close at W-35. For W = 800 the box is 470 wide and Close sits at 765. ResizeTextBox
			// and SetButtonPosition repeat these offsets.
			this.txtboxFind.Size = new System.Drawing.Size(wb.Bounds.Width - 330, 20);
			this.txtboxFind.Location = new System.Drawing.Point(6, 8);
			this.txtboxFind.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)10.25, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtboxFind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFindBoxKeyDown);

			// btnNext
			this.tooltip.SetToolTip(this.btnNext, "Click for perform the searching for the textbox text or press Intro");
			this.btnNext.Text = "&Next";
			this.btnNext.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnNext.Size = new System.Drawing.Size(75, 25);
			this.btnNext.FlatStyle = FlatStyle.Flat;
			this.btnNext.Location = new System.Drawing.Point(wb.Bounds.Width-319, 6);
			this.btnNext.Click += new System.EventHandler(FindNext);

			// btnPrev
			this.tooltip.SetToolTip(this.btnPrev, "Go to the previous perform searching");
			this.btnPrev.Text = "&Previous";
			this.btnPrev.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnPrev.Size = new System.Drawing.Size(75, 25);
			this.btnPrev.FlatStyle = FlatStyle.Flat;
			this.btnPrev.Location = new System.Drawing.Point(wb.Bounds.Width-240, 6);
			this.btnPrev.Click += new System.EventHandler(FindPrev);

			// btnHighlight
			this.tooltip.SetToolTip(this.btnHighlight, "Highlight all the occurrences for the search");
			this.btnHighlight.Text = "Highlight All";
			this.btnHighlight.Anchor = ((AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
			this.btnHighlight.Size = new System.Drawing.Size(97, 25);
			this.btnHighlight.FlatStyle = FlatStyle.Flat;
			this.btnHighlight.Location = new System.Drawing.Point(wb.Bounds.Width-159, 6);
			this.btnHighlight.Click += new System.EventHandler(OnHighlightClicked);

			// lblResults
			this.tooltip.SetToolTip(this.lblResults, "Status for the current search");
			this.lblResults.Text = "...";
			this.lblResults.Anchor = ((AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
			this.lblResults.Size = new System.Drawing.Size(110, 30);
			this.lblResults.Location = new System.Drawing.Point(wb.Bounds.Width-59, 10);
			this.lblResults.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// btnClose
			this.tooltip.SetToolTip(this.btnClose, "Close the dialog box for perform searches");
			this.btnClose.Text = "X";
			this.btnClose.Anchor = ((AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
			this.btnClose.Size = new System.Drawing.Size(25, 25);
			this.btnClose.FlatStyle = FlatStyle.Flat;
			this.btnClose.Location = new System.Drawing.Point(wb.Bounds.Width-35, 6);
			this.btnClose.Click += new System.EventHandler(OnClose);

			this.Controls.Add(this.txtboxFind);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnPrev);
			this.Controls.Add(this.btnHighlight);
			this.Controls.Add(this.lblResults);
			this.Controls.Add(this.btnClose);

			ResumeLayout();

			// Both the bar and its close button start hidden; callers show them through Visible
			// and CloseButtonVisible.
			this.Visible = false;
			this.CloseButtonVisible = false;

			// Reading Handle makes WinForms create the browser's window handle if it does not
			// exist yet; the returned value is discarded.
			wb.Handle.ToInt32();
			wb.Resize += new EventHandler(ChromiumWebBrowser_Resize);
			wb.FindHandler.OnFindResult += FindHandler_OnFindResult;
		}

		private void ChromiumWebBrowser_Resize(object sender, EventArgs e)
		{
			Console.WriteLine("Resized by ChromiumWebBrowser!");

			// Invoke runs RefreshBrowser on the toolbar's UI thread and waits for it, so the
			// toolbar's own handle must already exist.
			Invoke((MethodInvoker)RefreshBrowser);
		}

		void FindHandler_OnFindResult(object sender, CfxFindHandlerOnFindResultEventArgs e)
		{
			// Intermediate results are ignored; only the final update writes the label, as active
			// ordinal over total, e.g. 2/5 for the second of five matches.
			if (e.FinalUpdate)
			{
				// The label is written directly only when already on the browser's thread;
				// otherwise the write is marshalled through Browser.Invoke.
				if (Browser.InvokeRequired)
					Browser.Invoke((MethodInvoker)delegate { lblResults.Text = string.Format("{0}/{1}", e.ActiveMatchOrdinal, e.MatchCount); });
				else
					lblResults.Text = string.Format("{0}/{1}", e.ActiveMatchOrdinal, e.MatchCount);
			}
		}

		private void RefreshBrowser()
		{
			// Width changes are applied to the text box first, then the buttons and label are
			// moved, and each child is repainted.
			ResizeTextBox();
			SetButtonPosition();

			btnPrev.Refresh();
			btnNext.Refresh();
			btnHighlight.Refresh();
			btnClose.Refresh();
			lblResults.Refresh();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// A dark-gray line at row 0 and a white line at row 1 run across the full width,
			// followed by a fill in the system Control color.
			e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Color.DarkGray), new System.Drawing.Point(0, 0), new System.Drawing.Point(this.Bounds.Width, 0));
			e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Color.White), new System.Drawing.Point(0, 1), new System.Drawing.Point(this.Bounds.Width, 1));
			e.Graphics.FillRectangle(new System.Drawing.Pen(System.Drawing.SystemColors.Control).Brush, this.Bounds);
		}

		private void OnClose(object sender, EventArgs e)
		{
			this.Visible = false;
			// After hiding, the search is stopped with true passed to StopFinding, and keyboard
			// focus is returned to the browser.
			Browser.StopFinding(true);
			Browser.SetFocus(true);
		}

		private void OnFindBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				// Enter triggers the same forward search as the Next button.
				FindNext(this, new EventArgs());
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.F5)
			{
				// F5 in the box reloads the page, and Ctrl+F re-selects the box contents so that
				// typing replaces the current query.
				Browser.Reload();
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.F && e.Control)
			{
				txtboxFind.Focus();
				txtboxFind.SelectAll();
				e.Handled = true;
			}
		}

		private void FindNext(object sender, EventArgs e)
		{
			// FindNext and FindPrev differ only in the second Find argument, true here and false
			// there; both read the box text and MatchCase at call time.
			Browser.Find(this.txtboxFind.Text, true, this.MatchCase);
		}

		private void FindPrev(object sender, EventArgs e)
		{
			Browser.Find(this.txtboxFind.Text, false, this.MatchCase);
		}

		private void OnHighlightClicked(object sender, EventArgs e)
		{
			// Highlight All issues the same Find call as FindNext.
			Browser.Find(this.txtboxFind.Text, true, this.MatchCase);
		}

		/// <summary>
		/// The recorded width is set here, on the first call and each time the text box is resized,
		/// which happens when the current width differs from it. Its 330 offset must match the one
		/// in the constructor.
		/// </summary>
		private void ResizeTextBox()
		{
			// On the first call the recorded width is seeded from the current browser width, so
			// that call never resizes. For example, at W = 800 it records 470, and a later resize
			// to 900 sets the box to 570 and records 570.
			if (previousWidthResize == 0)
				previousWidthResize = Browser.Bounds.Width - 330;
			
			int currentlyWidthResize = Browser.Bounds.Width - 330;
			
			if (currentlyWidthResize != previousWidthResize){
				this.txtboxFind.Width = Browser.Bounds.Width - 330;
				previousWidthResize = currentlyWidthResize;
			}
		}

		private void SetButtonPosition()
		{
			// Only Left changes; the tops and sizes set in the constructor stay as they are.
			btnNext.Left = Browser.Bounds.Width - 319;
			btnPrev.Left = Browser.Bounds.Width - 240;
			btnHighlight.Left = Browser.Bounds.Width - 159;
			lblResults.Left = Browser.Bounds.Width - 59;
			btnClose.Left = Browser.Bounds.Width - 35;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="FindToolbar"/> is visible.
		/// </summary>
		/// <value>
		///   <c>true</c> if visible; otherwise, <c>false</c>.
		/// </value>
		public new bool Visible
		{
			get{
				return visibleFindToolbar;
			}
			set{
				// The field is stored first, and base.Visible is then set on the control's UI
				// thread, through Invoke when called from another thread.
				this.visibleFindToolbar = value;

				if (InvokeRequired)
					Invoke((MethodInvoker)delegate { base.Visible = value; });
				else
					base.Visible = value;
			}
		}

		/// <summary>
		/// Gets or sets the close button visible.
		/// </summary>
		/// <value>
		/// The close button visible.
		/// </value>
		[Description("Show/hide close button")]
		public bool CloseButtonVisible
		{
			// This reads and writes the close button's own Visible, so by WinForms rules it
			// reports false while the whole bar is hidden.
			get { return btnClose.Visible; }
			set { btnClose.Visible = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [match case].
		/// </summary>
		/// <value>
		///   <c>true</c> if [match case]; otherwise, <c>false</c>.
		/// </value>
		public bool MatchCase { get; set; }

		/// <summary>
		/// Sets the search text.
		/// </summary>
		/// <param name="text">The text to be searched.</param>
		public void Search(string text)
		{
			// Setting the text and searching forward matches typing the query and pressing Enter.
			txtboxFind.Text = text;
			FindNext(this, new EventArgs());
		}
		
		[Obsolete("SetSearchText is deprecated. Use Search instead.")]
		public void SetSearchText(string text)
		{
			Search(text);
		}

		/// <summary>
		/// Gets or sets the text to be used for search.
		/// </summary>
		/// <value>
		/// The find text.
		/// </value>
		public string FindText
		{
			get { return this.txtboxFind.Text; }
			set { this.txtboxFind.Text = value; }
		}

		/// <summary>
		/// Focus the selection to the find text box.
		/// </summary>
		public bool FocusFindText()
		{
			this.txtboxFind.Focus();

			// Text is selected only when there is some, and the return value reports whether focus
			// actually reached the box.
			if (this.txtboxFind.Text.Length > 0)
			{
				this.txtboxFind.SelectAll();
			}

			return txtboxFind.Focused;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			// Focus given to the toolbar itself is passed on to the search box.
			FocusFindText();
		}
	}
}
