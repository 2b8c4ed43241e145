using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace belreLio
{
	/// <summary>
	/// Text box that can restrict its input to valid file type names.
	/// </summary>
	public class belreLio : System.Windows.Forms.TextBox
	{
		private System.Windows.Forms.ErrorProvider errorProvider1;
		
		private bool m_ExtensionOnly;
		/// <summary>
		/// Set, the box takes a list of extensions such as *.txt;*.doc; cleared (the default), it
		/// refuses the characters a file type name cannot contain.
		/// </summary>
		public bool ExtensionOnly
		{
			get { return m_ExtensionOnly; }
			set { m_ExtensionOnly = value; }
		}

		private System.ComponentModel.Container components = null;
		private char cStar		= '*'; 
		private char cPoint		= '.';
		private char cSemiColon = ';';

		public belreLio()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			// The base TextBox is disposed on both paths, even when disposing is false.
			base.Dispose( disposing );
		}


		void InitializeComponent()
		{
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
		}

		private void IsCorrectCharacter(KeyPressEventArgs e)
		{
			// Only these seven characters are refused. Backspace, control keys and every other
			// character pass. Only typed keys are checked, because pasted text never raises
			// KeyPress. Keep this list in step with the message text.
			if (e.KeyChar != '\\' && e.KeyChar != '/' && e.KeyChar != ':' && e.KeyChar != '"' && e.KeyChar != '<' && e.KeyChar != '>' && e.KeyChar != '|') 
				NoError(e);
			
			else 
				ShowError(e);
		}


		private void MaskExtension(KeyPressEventArgs e)
		{
			char cLast = ' ';

			// Check if you are in edit mode or you are typing at the end of the string
			if (!IsEditMode(SelectionStart))
			{
				if (this.Text.Length == 0)
				{
					if (IsCorrectFirstFormatChar(e.KeyChar) || e.KeyChar == (char)Keys.Back)
						NoError(e);
					else
						ShowError(e);
				}
				else
				{
					cLast = this.Text[Text.Length-1];
				
					if(IsLetterOrDigit(cLast))
					{
						if (IsCorrectCharAfterLetter(e.KeyChar))
							NoError(e);
						else 
						{
							ShowError(e);
						}
					}
					else
					{
						switch(cLast)
						{
							case '*': { if (IsCorrectCharAfterStar(e.KeyChar, SelectionStart))
											NoError(e);
										else
											ShowError(e);
									}
								break;
							case '.': { if (IsCorrectCharAfterPoint(e.KeyChar))
											NoError(e);
										else
											ShowError(e);
									}
								break;
							case ';': { if (IsCorrectCharAfterSemiColon(e.KeyChar))
											NoError(e);
										else
											ShowError(e);
									}
								break;
						}
					}
				}
			}
			else
			{
				// The following block verifies if you are at left end of the string 
				if (SelectionStart == 0)
				{
					ShowError(e);
					return;
				}
				// Observe the behavior after a '.'
				cLast = this.Text[SelectionStart-1];
				if (cLast == cPoint)
				{
					if(IsCorrectCharacterAfterPointOnEditMode(e.KeyChar))
						NoError(e);
					else
						ShowError(e);
					
				}
				// Observe the behavior after a letter
				else if (IsLetterOrDigit(cLast))
				{
					if (IsCorrectCharacterOnEditMode(e.KeyChar))
						NoError(e);
					else
						ShowError(e);
					
				}
                else
                {
					ShowError(e);
                }
			}
		}

		private bool IsEditMode(int iCurrentCursorPosition)
		{
			if (iCurrentCursorPosition == this.Text.Length)
				return false;
			else
				return true;
		}



		private bool IsCorrectCharacterAfterPointOnEditMode(char cTestedChar)
		{
			if (cTestedChar == (char)Keys.Back)
				return true;

			if (IsLetterOrDigit(cTestedChar) && this.Text[SelectionStart] != '*')
				return true;
			else
				return false;

		}


		private bool IsCorrectCharacterOnEditMode(char cTestedChar)
		{
			if (IsLetterOrDigit(cTestedChar) || cTestedChar ==(char)Keys.Back)
				return true;
			else
				return false;
		}

		private bool IsCorrectFirstFormatChar(char cTestedChar)
		{
			if (cTestedChar == '*' || cTestedChar == (char)Keys.Back)
				return true;
			else
				return false;

		}


		private bool IsCorrectCharAfterStar(char cTestedChar, int iCurrentCursorPosition)
		{
			if (iCurrentCursorPosition == 1)
			{
				// Verifies if after '*' character we'll have a '.' or a backspace
				if (cTestedChar == cPoint || cTestedChar == (char)Keys.Back)  
					return true;
			}
			else
			{
				// Verifies if we'll get the correct format type with the inserted "*." characters
				if (this.Text[iCurrentCursorPosition-2] == '.')
				{
					if (cTestedChar == cSemiColon || cTestedChar == (char)Keys.Back)
						return true;
				}
				else if (this.Text[iCurrentCursorPosition-2] == ';')
					if (cTestedChar == cPoint || cTestedChar == (char)Keys.Back)
						return true;
			}
			return false;

		}


		private bool IsCorrectCharAfterPoint(char cTestedChar)
		{
			if (IsLetterOrDigit(cTestedChar) || cTestedChar == '*' || cTestedChar == (char)Keys.Back)
				return true;
			else
				return false;
		}

		private bool IsCorrectCharAfterSemiColon(char cTestedChar)
		{
			if (cTestedChar == '*' || cTestedChar == (char)Keys.Back)
				return true;
			else
				return false;
		}

		private bool IsCorrectCharAfterLetter(char cTestedChar)
		{
			if (IsLetterOrDigit(cTestedChar) || cTestedChar == cSemiColon || cTestedChar == (char)Keys.Back)
				return true;
			else 
				return false;
		}

		private void ShowErrorMessage()
		{
			// This text names the same characters that IsCorrectCharacter refuses. Change both
			// together.
			string errorMessage = "A File Type name can not contain any of the following characters \\ / : \" < > |";

			string nameShowMessageBox = " Error format type";

			MessageBox.Show(errorMessage, nameShowMessageBox, 
				MessageBoxButtons.OK, 
				MessageBoxIcon.Error);
		}

		private void NoError(KeyPressEventArgs e)
		{
			// Leaving Handled false lets the TextBox insert the character as usual.
			e.Handled = false;
		}

		private void ShowError(KeyPressEventArgs e)
		{
			// Marking the key handled stops the TextBox from inserting the character. The message
			// box then appears once for every refused key.
			e.Handled = true;
            ShowErrorMessage();
		}

		private bool IsLetterOrDigit(char cChar)
		{
			if (Char.IsLetterOrDigit(cChar))
				return true;
			else
				return false;
		}
		

		private void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			// With ExtensionOnly on the key must fit the extension mask, otherwise it must be a
			// character allowed in a file type name.
			if (m_ExtensionOnly)
			{
				MaskExtension(e);
			}
			else
			{
				IsCorrectCharacter(e);
			}
		}
	}
}
