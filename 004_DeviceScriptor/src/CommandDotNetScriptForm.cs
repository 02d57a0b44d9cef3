/*
 * A Windows Forms editor for one script command. The user types code, compiles it through
 * DotNetScriptEngine, and reads errors and warnings in a list whose rows jump to the matching text
 * when double-clicked. A DH test case, loaded through the DHScript property or File/Open, is the
 * state the form shares. UpdateUI fills the variable list from it and enables Save. SyncDHtestCase
 * copies the code, name and description back into it before it is written out as XML. Variable
 * rows keep the same order as the case's m_Variables, so edit and delete use the selected row
 * index as an index into that list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Intel.DotNetScriptEngine;
using ComplianceTest;

namespace DeviceScriptor
{
	public class CommandDotNetScriptForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox CodeTextBox;
		private System.Windows.Forms.ListView CompilationStatusListView;
		private System.Windows.Forms.ColumnHeader LinecolumnHeader;
		private System.Windows.Forms.ColumnHeader DescriptioncolumnHeader;
		private System.Windows.Forms.ColumnHeader ErrorNocolumnHeader;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button CompileButton;
		private System.Windows.Forms.Label ScriptNamelabel;
		private System.Windows.Forms.TextBox ScriptNameTextBox;
		private System.Windows.Forms.Splitter splitter1;
		
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem buildMenuItem;
		private System.Windows.Forms.MenuItem compileMenuItem;
		private System.Windows.Forms.MenuItem referencesMenuItem;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem fileMenuItem;
		private System.Windows.Forms.MenuItem openMenuItem;
		private System.Windows.Forms.MenuItem saveMenuItem;
		private System.Windows.Forms.OpenFileDialog ImportCVTScriptFileDialog;

		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ListView variableListView;
		private System.Windows.Forms.ContextMenu variableContextMenu;
		private System.Windows.Forms.MenuItem newMenuItem;
		private System.Windows.Forms.MenuItem editMenuItem;
		private System.Windows.Forms.MenuItem deleteMenuItem;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox descriptionTextBox;

		/// <summary>
		/// Null until a test case loads. While null, DHScript returns null, compiling passes no
		/// script environment, and Save writes nothing.
		/// </summary>
		private DHTestCase DHtest = null;
		/// <summary>
		/// Raw XML text of the test case most recently read from a file or the DHScript setter, or
		/// built by the DHScript getter.
		/// </summary>
		private string ScriptFile = null;
		/// <summary>
		/// Assembly references handed to the engine on each compile. Opening a file replaces this
		/// list with the one stored in the test case.
		/// </summary>
		private System.Collections.ArrayList References = new System.Collections.ArrayList();
		private ScriptEngineType EngineType;
		private ScriptHostInterface host = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The engine type is used for each compile, for the window title, and to reject opened
		/// scripts whose m_ScriptType string differs from its ToString().
		/// </summary>
		public CommandDotNetScriptForm(ScriptEngineType type,ScriptHostInterface scripthost)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.EngineType = type;
			this.host = scripthost;
			this.Text = EngineType.ToString()+" Command Editor";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CommandDotNetScriptForm));
			this.CodeTextBox = new System.Windows.Forms.TextBox();
			this.CompilationStatusListView = new System.Windows.Forms.ListView();
			this.DescriptioncolumnHeader = new System.Windows.Forms.ColumnHeader();
			this.ErrorNocolumnHeader = new System.Windows.Forms.ColumnHeader();
			this.LinecolumnHeader = new System.Windows.Forms.ColumnHeader();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.CompileButton = new System.Windows.Forms.Button();
			this.ScriptNamelabel = new System.Windows.Forms.Label();
			this.ScriptNameTextBox = new System.Windows.Forms.TextBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.fileMenuItem = new System.Windows.Forms.MenuItem();
			this.openMenuItem = new System.Windows.Forms.MenuItem();
			this.saveMenuItem = new System.Windows.Forms.MenuItem();
			this.buildMenuItem = new System.Windows.Forms.MenuItem();
			this.compileMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.referencesMenuItem = new System.Windows.Forms.MenuItem();
			this.ImportCVTScriptFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.variableListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.variableContextMenu = new System.Windows.Forms.ContextMenu();
			this.newMenuItem = new System.Windows.Forms.MenuItem();
			this.editMenuItem = new System.Windows.Forms.MenuItem();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.deleteMenuItem = new System.Windows.Forms.MenuItem();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.descriptionTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// CodeTextBox
			// 
			this.CodeTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CodeTextBox.HideSelection = false;
			this.CodeTextBox.Location = new System.Drawing.Point(0, 88);
			this.CodeTextBox.MaxLength = 1048576;
			this.CodeTextBox.Multiline = true;
			this.CodeTextBox.Name = "CodeTextBox";
			this.CodeTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.CodeTextBox.Size = new System.Drawing.Size(533, 254);
			this.CodeTextBox.TabIndex = 0;
			this.CodeTextBox.Text = "//  Add Code Here ";
			this.CodeTextBox.WordWrap = false;
			// 
			// CompilationStatusListView
			// 
			this.CompilationStatusListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																										 this.DescriptioncolumnHeader,
																										 this.ErrorNocolumnHeader,
																										 this.LinecolumnHeader});
			this.CompilationStatusListView.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.CompilationStatusListView.FullRowSelect = true;
			this.CompilationStatusListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.CompilationStatusListView.Location = new System.Drawing.Point(0, 345);
			this.CompilationStatusListView.MultiSelect = false;
			this.CompilationStatusListView.Name = "CompilationStatusListView";
			this.CompilationStatusListView.Size = new System.Drawing.Size(533, 96);
			this.CompilationStatusListView.TabIndex = 11;
			this.CompilationStatusListView.View = System.Windows.Forms.View.Details;
			this.CompilationStatusListView.DoubleClick += new System.EventHandler(this.CompilationStatusListView_DoubleClick);
			// 
			// DescriptioncolumnHeader
			// 
			this.DescriptioncolumnHeader.Text = "Description";
			this.DescriptioncolumnHeader.Width = 410;
			// 
			// ErrorNocolumnHeader
			// 
			this.ErrorNocolumnHeader.Text = "Error / Warning";
			this.ErrorNocolumnHeader.Width = 106;
			// 
			// LinecolumnHeader
			// 
			this.LinecolumnHeader.Text = "Line";
			this.LinecolumnHeader.Width = 62;
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 441);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Size = new System.Drawing.Size(712, 16);
			this.statusBar1.TabIndex = 12;
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.label1,
																				 this.descriptionTextBox,
																				 this.cancelButton,
																				 this.okButton,
																				 this.CompileButton,
																				 this.ScriptNamelabel,
																				 this.ScriptNameTextBox});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(712, 88);
			this.panel1.TabIndex = 13;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(520, 0);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(96, 24);
			this.cancelButton.TabIndex = 15;
			this.cancelButton.Text = "Cancel";
			// 
			// okButton
			// 
			this.okButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(616, 0);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(96, 24);
			this.okButton.TabIndex = 14;
			this.okButton.Text = "OK";
			// 
			// CompileButton
			// 
			this.CompileButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.CompileButton.Location = new System.Drawing.Point(424, 0);
			this.CompileButton.Name = "CompileButton";
			this.CompileButton.Size = new System.Drawing.Size(96, 24);
			this.CompileButton.TabIndex = 13;
			this.CompileButton.Text = "Compile";
			this.CompileButton.Click += new System.EventHandler(this.CompileButton_Click);
			// 
			// ScriptNamelabel
			// 
			this.ScriptNamelabel.Location = new System.Drawing.Point(8, 3);
			this.ScriptNamelabel.Name = "ScriptNamelabel";
			this.ScriptNamelabel.Size = new System.Drawing.Size(56, 16);
			this.ScriptNamelabel.TabIndex = 12;
			this.ScriptNamelabel.Text = "Name";
			this.ScriptNamelabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ScriptNameTextBox
			// 
			this.ScriptNameTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.ScriptNameTextBox.Location = new System.Drawing.Point(96, 2);
			this.ScriptNameTextBox.Name = "ScriptNameTextBox";
			this.ScriptNameTextBox.Size = new System.Drawing.Size(320, 20);
			this.ScriptNameTextBox.TabIndex = 11;
			this.ScriptNameTextBox.Text = "";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 342);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(533, 3);
			this.splitter1.TabIndex = 14;
			this.splitter1.TabStop = false;
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.fileMenuItem,
																					 this.buildMenuItem});
			// 
			// fileMenuItem
			// 
			this.fileMenuItem.Index = 0;
			this.fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.openMenuItem,
																						 this.saveMenuItem});
			this.fileMenuItem.Text = "&File";
			// 
			// openMenuItem
			// 
			this.openMenuItem.Index = 0;
			this.openMenuItem.Text = "&Open";
			this.openMenuItem.Click += new System.EventHandler(this.openMenuItem_Click);
			// 
			// saveMenuItem
			// 
			this.saveMenuItem.Enabled = false;
			this.saveMenuItem.Index = 1;
			this.saveMenuItem.Text = "&Save";
			this.saveMenuItem.Click += new System.EventHandler(this.saveMenuItem_Click);
			// 
			// buildMenuItem
			// 
			this.buildMenuItem.Index = 1;
			this.buildMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.compileMenuItem,
																						  this.menuItem3,
																						  this.referencesMenuItem});
			this.buildMenuItem.Text = "&Build";
			// 
			// compileMenuItem
			// 
			this.compileMenuItem.Index = 0;
			this.compileMenuItem.Shortcut = System.Windows.Forms.Shortcut.F7;
			this.compileMenuItem.Text = "&Compile";
			this.compileMenuItem.Click += new System.EventHandler(this.compileMenuItem_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "-";
			// 
			// referencesMenuItem
			// 
			this.referencesMenuItem.Index = 2;
			this.referencesMenuItem.Text = "&References...";
			this.referencesMenuItem.Click += new System.EventHandler(this.referencesMenuItem_Click);
			// 
			// ImportCVTScriptFileDialog
			// 
			this.ImportCVTScriptFileDialog.DefaultExt = "*.cttc";
			this.ImportCVTScriptFileDialog.Filter = "Compliance Tool Test Script (*.cttc)|*.cttc";
			// 
			// variableListView
			// 
			this.variableListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.columnHeader1,
																							   this.columnHeader2});
			this.variableListView.ContextMenu = this.variableContextMenu;
			this.variableListView.Dock = System.Windows.Forms.DockStyle.Right;
			this.variableListView.FullRowSelect = true;
			this.variableListView.GridLines = true;
			this.variableListView.Location = new System.Drawing.Point(536, 88);
			this.variableListView.Name = "variableListView";
			this.variableListView.Size = new System.Drawing.Size(176, 353);
			this.variableListView.TabIndex = 15;
			this.variableListView.View = System.Windows.Forms.View.Details;
			this.variableListView.Visible = false;
			this.variableListView.DoubleClick += new System.EventHandler(this.variableListView_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 100;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Type";
			this.columnHeader2.Width = 73;
			// 
			// variableContextMenu
			// 
			this.variableContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								 this.newMenuItem,
																								 this.editMenuItem,
																								 this.deleteMenuItem});
			this.variableContextMenu.Popup += new System.EventHandler(this.variableContextMenu_Popup);
			// 
			// newMenuItem
			// 
			this.newMenuItem.Index = 0;
			this.newMenuItem.Text = "New";
			this.newMenuItem.Click += new System.EventHandler(this.newMenuItem_Click);
			// 
			// editMenuItem
			// 
			this.editMenuItem.Index = 1;
			this.editMenuItem.Text = "Edit";
			this.editMenuItem.Click += new System.EventHandler(this.editMenuItem_Click);
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter2.Location = new System.Drawing.Point(533, 88);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(3, 353);
			this.splitter2.TabIndex = 16;
			this.splitter2.TabStop = false;
			this.splitter2.Visible = false;
			// 
			// deleteMenuItem
			// 
			this.deleteMenuItem.Index = 2;
			this.deleteMenuItem.Text = "Delete";
			this.deleteMenuItem.Click += new System.EventHandler(this.deleteMenuItem_Click);
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "*.cttc";
			this.saveFileDialog.FileName = "untitled";
			this.saveFileDialog.Filter = "Compliance Tool Test Script(*.cttc)|*.cttc";
			// 
			// descriptionTextBox
			// 
			this.descriptionTextBox.Location = new System.Drawing.Point(96, 32);
			this.descriptionTextBox.Multiline = true;
			this.descriptionTextBox.Name = "descriptionTextBox";
			this.descriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.descriptionTextBox.Size = new System.Drawing.Size(608, 40);
			this.descriptionTextBox.TabIndex = 16;
			this.descriptionTextBox.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 17;
			this.label1.Text = "Description";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CommandDotNetScriptForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(712, 457);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.CodeTextBox,
																		  this.splitter1,
																		  this.CompilationStatusListView,
																		  this.splitter2,
																		  this.variableListView,
																		  this.panel1,
																		  this.statusBar1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.Name = "CommandDotNetScriptForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Advanced Script Editor";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public string Code
		{
			set
			{
				this.CodeTextBox.Text=value;
				// Moves the caret to the start of the new text with nothing selected.
				this.CodeTextBox.SelectionStart=0;
				this.CodeTextBox.SelectionLength=0;
			}
			get
			{
				return CodeTextBox.Text;
			}
		}

		public String ScriptName
		{
			get
			{
				return ScriptNameTextBox.Text;
			}
			set
			{
				ScriptNameTextBox.Text = value;
			}
		}

		public String Description
		{
			get
			{
				return this.descriptionTextBox.Text;
			}
			set
			{
				this.descriptionTextBox.Text = value;
			}
		}

		public ArrayList AssemblyReferences
		{
			get{return References;}
			set{References=value;}
		}

		/// <summary>
		/// The getter copies the form's fields into the loaded case before serializing, so each
		/// read rebuilds the XML and overwrites ScriptFile. The setter ignores null. On a parse
		/// failure it throws, after ScriptFile has already been replaced. Unlike File/Open, the
		/// setter refreshes only the variable list and leaves the code, name and description boxes
		/// as they are.
		/// </summary>
		public string DHScript
		{
			get 
			{
				if(DHtest!=null)
				{
					SyncDHtestCase();

					XmlTestCaseWriter testcasewriter = new XmlTestCaseWriter();
					testcasewriter.TestCase=DHtest;
					ScriptFile=testcasewriter.BuildDHTCXml();
					return ScriptFile;
				}
				else
					return null;
			}
			set
			{ 
				ScriptFile = value;

				if(ScriptFile==null)
					return;

				DHTestCaseReader testcasereader = new DHTestCaseReader();
				DHtest =  testcasereader.LoadXml(ScriptFile);
				if(DHtest==null)
					throw new Exception("Failed to load DH Script");

				UpdateUI();
			}
		}

		private void CompileButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				DotNetScriptEngine en =null;
				string currentdir = System.IO.Directory.GetCurrentDirectory();
				// The working directory is switched to the host's launch path while Compile runs,
				// and the previous one is restored on the normal path.
				System.IO.Directory.SetCurrentDirectory(host.GetHostLaunchPath());
				
				// With a loaded case, the engine gets that case's script environment and the case
				// gets the host. Without one, the environment argument is null.
				if(DHtest!=null)
				{
					en = new DotNetScriptEngine(EngineType, 
												Code,
												host.GetDotNetScriptHostInterface(),
												(IScriptEnv)DHtest.getIScriptEnv(),
												References);
					DHtest.Host = host;
				}	
				else
					en = new DotNetScriptEngine(EngineType,
												Code,
												host.GetDotNetScriptHostInterface(),
												null,
												References);
				
				en.OnCompilationError += new CompilationErrorHandler(this.CompilationError);
				// Rows are cleared before compiling so that the tally below only counts rows that
				// CompilationError adds for this run.
				CompilationStatusListView.Items.Clear();
			      
						 
				bool result = en.Compile();

				System.IO.Directory.SetCurrentDirectory(currentdir);
				
				int warnings=0, errors=0;
				// Only rows with a CompilationErrorInfo tag are counted. Severity above 0 is a
				// warning; 0 or below is an error. For example, severities 0, 0 and 4 give "2
				// errors, 1 warnings".
				for(  int i=0; i < CompilationStatusListView.Items.Count;i++ )
				{
					CompilationErrorInfo  item = (CompilationErrorInfo) CompilationStatusListView.Items[i].Tag;
					
					if( item != null ) 
					{ 
						if( item.Severity > 0 )
							warnings++;
						else
							errors++;
					}	
				}

				
				// The summary row has no Tag, so double-clicking it does nothing and a later tally
				// skips it.
				string [] strVal = new string[3]{"Build Complete - " + errors.ToString() + " errors, "+ warnings.ToString()+ " warnings.","",""};
				ListViewItem newItem = new ListViewItem(strVal,0);
				this.CompilationStatusListView.Items.Add ( newItem);
				en.OnCompilationError += new CompilationErrorHandler(this.CompilationError);
			}
			catch(Exception s)
			{
				MessageBox.Show(s.Message,"Compilation Failed");
			}

		}

		/// <summary>
		/// Called for each reported problem. Severity 0 reads "Error"; any other value reads
		/// "Warning". The number is shown in hex, so 31 displays as "Error 1F".
		/// </summary>
		private void CompilationError(DotNetScriptEngine sender, CompilationErrorInfo CompileError)
		{
			string severity ;
			if(CompileError.Severity == 0)
				severity ="Error ";
			else
				severity="Warning ";

			string [] str = new string[3]{CompileError.Description,severity + CompileError.ErrorNumber.ToString("X"), CompileError.LineNumber.ToString()};
			ListViewItem newItem = new ListViewItem(str, 0);
			// The tag carries the details that the tally and the double-click navigation read
			// back.
			newItem.Tag = CompileError;	
			this.CompilationStatusListView.Items.Add ( newItem); 
		}

		private void CompilationStatusListView_DoubleClick(object sender, System.EventArgs e)
		{
			if( this.CompilationStatusListView.SelectedItems.Count > 0 )
			{
				CompilationErrorInfo ErrorInfo = (CompilationErrorInfo) this.CompilationStatusListView.SelectedItems[0].Tag;

				if( ErrorInfo != null )
				{
					string [] lines = this.CodeTextBox.Lines;

					//verify the line is a realer line
					if( ErrorInfo.LineNumber > lines.GetLength(0) )
						return;
					
					// i accumulates the character offset where the target line starts. A
					// LineNumber of 1 or less leaves it at 0, so the first line is used.
					int i = 0; //index
					int index =0; //index
					
					int selectionStart = 0, selectionLength = 0;


					// Each line end counts as it stands in the text: "\r\n" for 2, "\n" or "\r" for 1.
					string text = this.CodeTextBox.Text;
					for( index= 0; index < ErrorInfo.LineNumber-1; index ++)
					{
						i += lines[index].Length;
						i += (i + 1 < text.Length && text[i] == '\r' && text[i + 1] == '\n') ? 2 : 1;
					}

					//patch for finding white space instances from start
					if( ErrorInfo.StartColumn > 0 && ErrorInfo.EndColumn > ErrorInfo.StartColumn )
					{
						// A start column past the end of the line puts the caret at the line's end
						// with an empty selection.
						if(ErrorInfo.StartColumn > lines[index].Length)
						{
							selectionStart = i + lines[index].Length;
							selectionLength = 0;
						}
						else
						{
							// Columns are 1-based and inclusive. A line starting at offset 10 with
							// StartColumn 3 and EndColumn 5 selects offsets 12 to 14, a length of
							// 3.
							selectionStart = i + (ErrorInfo.StartColumn -1);
							selectionLength = ErrorInfo.EndColumn - ErrorInfo.StartColumn + 1;
						}

					}


					else
					{
						// Without a usable column range, the whole line is selected, excluding its
						// terminator.
						selectionStart = i; 
						selectionLength = lines[index].Length;
					}
					CodeTextBox.SelectionStart = selectionStart;
					CodeTextBox.SelectionLength = selectionLength;
					CodeTextBox.Focus();
				}
			}
		}

		private void compileMenuItem_Click(object sender, System.EventArgs e)
		{
			CompileButton_Click(sender,e);
		}

		private void referencesMenuItem_Click(object sender, System.EventArgs e)
		{
			// The form's own list is passed in and nothing is done with the dialog result, so any
			// change must be made by ReferencesForm on that list.
			ReferencesForm referencesForm = new ReferencesForm(this.References);
			
			if(referencesForm.ShowDialog()== DialogResult.OK)
			{
			}
		}

		private void openMenuItem_Click(object sender, System.EventArgs e)
		{
			
			// The chosen file name is also reused by Save as the default location.
			DialogResult UIResult = ImportCVTScriptFileDialog.ShowDialog(this);
			
			if(UIResult==DialogResult.OK && ImportCVTScriptFileDialog.FileName!=null)
			{
				DHTestCaseReader testcasereader = new DHTestCaseReader();
				
				System.IO.StreamReader Filereader = System.IO.File.OpenText(ImportCVTScriptFileDialog.FileName);
				ScriptFile = Filereader.ReadToEnd();
				DHtest =  testcasereader.LoadXml(ScriptFile);
				// The variable panel is hidden and Save disabled before the check, so a failed or
				// mismatched load leaves them off.
				splitter2.Visible=false;
				variableListView.Visible=false;
				saveMenuItem.Enabled=false;
				if(DHtest!=null)
				{
					// Script types are compared as strings against the engine type's name. On a
					// mismatch the parsed case is discarded.
					if(DHtest.m_ScriptType !=  EngineType.ToString())
					{
						MessageBox.Show("Script type and Script engine mismatch");
						DHtest = null;
						ScriptFile=null;
						Filereader.Close();
						return;
					}

					// A successful load replaces the references, code, name, description and
					// variable list with the file's contents.
					References = DHtest.GetReference();
					Code = DHtest.m_Script;
					ScriptNameTextBox.Text = DHtest.m_Name;
					this.descriptionTextBox.Text = DHtest.m_Description;
					Filereader.Close();
					UpdateUI();
				}
				else
				{
					Filereader.Close();
					ScriptFile=null;
				}
			}
			
			
		}

		/// <summary>
		/// Requires DHtest to be non-null. It rebuilds the variable rows in m_Variables order, then
		/// shows the panel and enables Save.
		/// </summary>
		private void UpdateUI()
		{
			variableListView.Items.Clear();

			for(int i = 0;i<DHtest.m_Variables.Count;i++)
			{
				string name = ((TestCaseVariable)DHtest.m_Variables[i]).m_Name;
				// The Type column shows the runtime type name of each variable's current value.
				string type = ((TestCaseVariable)DHtest.m_Variables[i]).m_CurrentValue.GetType().Name; 

				ListViewItem itm;
				string[] str= {name,type};
				itm = new ListViewItem(str);
				variableListView.Items.Add(itm);			
			}

			splitter2.Visible=true;
			variableListView.Visible=true;
			saveMenuItem.Enabled=true;
		}

		private void saveMenuItem_Click(object sender, System.EventArgs e)
		{

			// Save defaults to the folder and name of the file last chosen in the Open dialog.
			if(ImportCVTScriptFileDialog.FileName!=null && ImportCVTScriptFileDialog.FileName.Length>0)
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(ImportCVTScriptFileDialog.FileName);
				saveFileDialog.InitialDirectory = fi.DirectoryName;
				saveFileDialog.FileName = ImportCVTScriptFileDialog.FileName;
			}
			DialogResult UIResult = saveFileDialog.ShowDialog(this);

			// Writes only when a test case is loaded, after copying the form's fields into it.
			if(UIResult==DialogResult.OK && DHtest!=null)
			{
				SyncDHtestCase();
				XmlTestCaseWriter testcasewriter = new XmlTestCaseWriter();
				testcasewriter.TestCase=DHtest;

				testcasewriter.SaveTestCase(saveFileDialog.FileName);
			}
		}

		/// <summary>
		/// Copies the edited code, name and description into the loaded case. It does nothing when
		/// no case is loaded.
		/// </summary>
		private void SyncDHtestCase()
		{
			if(DHtest!=null)
			{
				DHtest.m_Script =Code;
				DHtest.m_Name = ScriptNameTextBox.Text;
				DHtest.m_Description = this.descriptionTextBox.Text;
			}
		}

		/// <summary>
		/// Edits the variable at the selected row, relying on row i matching m_Variables[i]. A type
		/// name of "String" edits a string default; any other type is treated as an ArrayList.
		/// </summary>
		private void variableListView_DoubleClick(object sender, System.EventArgs e)
		{
			int i = variableListView.SelectedIndices[0];
			if(i<DHtest.m_Variables.Count)
			{
				TestCaseVariable tcv = (TestCaseVariable) DHtest.m_Variables[i];
				DHVariableInformation varInfo = new DHVariableInformation(true);
				varInfo.Name=tcv.m_Name;
				varInfo.type=tcv.m_OriginalValue.GetType().Name;
				if(varInfo.type == "String")
					varInfo.DefaultVal = (string)tcv.m_OriginalValue;
				else
					varInfo.DefaultArrayVal = (ArrayList) tcv.m_OriginalValue;

				if(varInfo.ShowDialog() == DialogResult.OK)
				{
					tcv.m_Name=varInfo.Name;
					if(varInfo.type == "String")
						tcv.Set(varInfo.Name,varInfo.DefaultVal);
					else
						tcv.Set(varInfo.Name,varInfo.DefaultArrayVal);

					// The row is removed and re-created at the same position, so rows stay aligned
					// with m_Variables.
					variableListView.Items.RemoveAt(i);
					ListViewItem itm;
					string[] str= {tcv.m_Name,varInfo.type};
					itm = new ListViewItem(str);
					if (i<variableListView.Items.Count)
						variableListView.Items.Insert(i,itm);
					else
						variableListView.Items.Add(itm);

				}				
			}
		}

		/// <summary>
		/// Starts the dialog as a String named "VarName". On OK the new variable goes to the end of
		/// m_Variables, when a case is loaded, and to the end of the list.
		/// </summary>
		private void newMenuItem_Click(object sender, System.EventArgs e)
		{
			DHVariableInformation varInfo = new DHVariableInformation(true);
			varInfo.Name = "VarName";
			varInfo.type = "String";

			if(varInfo.ShowDialog() == DialogResult.OK)
			{
				TestCaseVariable tcv = new TestCaseVariable();
				tcv.m_Name=varInfo.Name;

				if(varInfo.type == "String")
					tcv.Set(varInfo.Name,varInfo.DefaultVal);
				else
					tcv.Set(varInfo.Name,varInfo.DefaultArrayVal);

				if(DHtest!=null)
					DHtest.m_Variables.Add(tcv);

				ListViewItem itm;
				string[] str= {tcv.m_Name,varInfo.type};
				itm = new ListViewItem(str);
				variableListView.Items.Add(itm);	
			}
		}

		private void editMenuItem_Click(object sender, System.EventArgs e)
		{
			variableListView_DoubleClick(sender,e);
		}

		private void variableContextMenu_Popup(object sender, System.EventArgs e)
		{
			// Edit and Delete need a selected row. New stays enabled.
			if(variableListView.SelectedItems.Count == 0)
			{
				editMenuItem.Enabled=false;
				deleteMenuItem.Enabled=false;
			}
			else
			{
				editMenuItem.Enabled=true;
				deleteMenuItem.Enabled=true;
			}
		}

		private void deleteMenuItem_Click(object sender, System.EventArgs e)
		{
			int i = variableListView.SelectedIndices[0];
			// Removes the same index from m_Variables and from the rows so the two stay aligned.
			if(i<DHtest.m_Variables.Count)
			{
				DHtest.m_Variables.RemoveAt(i);
				variableListView.Items.RemoveAt(i);
			}
		}
	}
}
