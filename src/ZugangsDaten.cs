/*
 * Loads and edits the access data of each lab (name, lab password, access code, identification
 * text) and one POP3 mailbox setup, all kept in Program.dntini. Lab data sits in sections
 * "Labor0", "Labor1" and so on, chosen through cmbLabNr. cmbLabNr_SelectedIndexChanged writes the
 * shown lab back under actCurSel, then LiesLabordaten loads the next lab into the fields and into
 * Program's shared lab fields. The password fields show the placeholder "0000000000" while actPw
 * and actPopPw hold the real text, and each password is padded, encoded and written as soon as its
 * field loses focus. The remaining fields are written by btnOK_Click, which also closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenPop.Pop3;
using OpenPop.Pop3.Exceptions;
using System.Net.Mail;


namespace BrideMex {
	/// <summary>
	/// ZugangsDaten liest und schreibt die Zugangsdaten des Dentallabors.
	/// Die meisten speichert er in der ini-Datei.
	/// Pop Passwort wird in die ini-Datei geschrieben.
	/// </summary>
	public class ZugangsDaten: DevExpress.XtraEditors.XtraForm {
		/// <summary>
		/// aktuelles Labor Passwort
		/// </summary>
		public string actPw;
		/// <summary>
		/// aktuelles Pop Passwort
		/// </summary>
		public string actPopPw;
		/// <summary>
		/// False when the entry password dialog in the constructor was not confirmed; the form then
		/// has no controls, so callers should check this before showing it.
		/// </summary>
		public bool active;
		/// <summary>
		/// Index of the lab whose data the fields currently show; cmbLabNr_SelectedIndexChanged
		/// saves under this index before it moves to the new one.
		/// </summary>
		public int actCurSel;
		/// <summary>
		/// Hält die Zahl von fehlerhaften Eingaben des Zugangscodes fest
		/// </summary>
		public int maxFehler;
		/// <summary>
		/// True only while the constructor runs, so that setting cmbLabNr.SelectedIndex there does
		/// not save still-empty fields over the data of lab 0.
		/// </summary>
		public bool start;
		/// <summary>
		/// Toggles on each click of simpleButton2 and chooses whether the POP password (false) or
		/// the lab password (true) is shown next.
		/// </summary>
		public bool firstklick;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.LabelControl labelText;
		private DevExpress.XtraEditors.SimpleButton btnDlgPw;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.TextEdit edLaborPassw;
		private DevExpress.XtraEditors.TextEdit edZugCode;
		private DevExpress.XtraEditors.TextEdit edLaborName;
		private DevExpress.XtraEditors.ComboBoxEdit cmbLabNr;
		private DevExpress.XtraEditors.TextEdit edPopServer;
		private DevExpress.XtraEditors.TextEdit edPopUser;
		private DevExpress.XtraEditors.TextEdit edPopKennwort;
		private DevExpress.XtraEditors.TextEdit edPopPort;
		private DevExpress.XtraEditors.CheckEdit chPopSSL;
		private DevExpress.XtraEditors.LabelControl labelControl8;
		private DevExpress.XtraEditors.LabelControl labelControl7;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private C1.Win.C1Sizer.C1SizerLight c1SizerLight1;
		private DevExpress.XtraEditors.TextEdit edPopIdentify;
		private DevExpress.XtraEditors.LabelControl labelControl9;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private DevExpress.XtraEditors.TextEdit textEdit2;
		private DevExpress.XtraEditors.TextEdit textEdit3;
		private DevExpress.XtraEditors.SimpleButton simpleButton3;
		private DevExpress.XtraEditors.SimpleButton simpleButton4;
		private DevExpress.XtraEditors.SimpleButton btnRefresh;
		private DevExpress.XtraEditors.SimpleButton codeback;
		private DevExpress.XtraEditors.LabelControl labelControl10;

		/// <summary>
		/// Erstellt das Objekt und stellt alle Zugangsdaten für das aktuelle Labor dar.
		/// </summary>
		public ZugangsDaten() {
			// Starting values; start stays true until the fields are filled further down.
			maxFehler = 0;
			firstklick = false;
			start = true;
			actCurSel = 0;
			TopMost = true;
			//wenn das Passwort noch gesetzt ist, vorher einlesen
			using (var pwz = new PWzugang(0)) {
				if (pwz.param != -1) {
					var erg = System.Windows.Forms.DialogResult.Ignore;
					while (erg == System.Windows.Forms.DialogResult.Ignore) erg = pwz.ShowDialog();
					if (erg != System.Windows.Forms.DialogResult.OK) {
						active = false;
						// Returning here skips InitializeComponent, so none of the controls exist.
						return;
					}//wenn das Passwort nicht stimmt, Ende
				}
			}

			InitializeComponent();
			// bool.Parse throws on an ini value that is not "true" or "false"; font resizing
			// follows the sizer switch.
			c1SizerLight1.Enabled = bool.Parse(Program.dntini.GetIniValue("PMLayout", "Sizer", "true"));
			c1SizerLight1.ResizeFonts = c1SizerLight1.Enabled;
			active = true;
			cmbLabNr.Properties.Items.Clear();
			// Lab numbers are shown one-based with two digits: i=0 gives "01", i=8 gives "09", i=9
			// gives "10". Item position i matches ini section "Labor" + i.
			for (int i = 0; i < BrideMex.Properties.Settings.Default.anzLab; i++) {
				string nr;
				if (i < 9) nr = "0" + (i + 1);
				else nr = (i + 1).ToString();
				cmbLabNr.Properties.Items.Add(nr);

			}
			// Runs SelectedIndexChanged, which does nothing yet because start is still true;
			// LiesLabordaten then loads lab 0 directly.
			cmbLabNr.SelectedIndex = 0;
			LiesLabordaten(0);
			edLaborName.Focus();
			//Pop3Server einlesen
			edPopServer.Text = Program.dntini.GetIniValue("Pop", "Server", "");
			edPopUser.Text = Program.dntini.GetIniValue("Pop", "User", "");
			edPopPort.Text = Program.dntini.GetIniValue("Pop", "Port", "110");
			// Text that does not parse leaves tmp false, so SSL is off.
			bool.TryParse(Program.dntini.GetIniValue("Pop", "SSL", "false"), out bool tmp);
			chPopSSL.Checked = tmp;
			string pw = Program.dntini.GetIniValue("Pop", "Pw", "");
			if (pw.Length > 0) {
				// A decrypted value of "^" is treated as unreadable: the field is cleared for new
				// input. Otherwise the placeholder is shown and the real password stays in
				// actPopPw.
				actPopPw = Berechnungen.DecryptPassw(pw, 1);
				if (actPopPw == "^") {
					MessageBox.Show(this, "Das Passwort des MailServers konnte nicht gelesen werden. Bitte geben Sie es erneut ein!");
					edPopKennwort.Text = "";
					edPopKennwort.Focus();
				}
				else edPopKennwort.Text = "0000000000";
			}
			else {
				actPopPw = "";
				edPopKennwort.Text = "";
			}
			// Program.laborPw was just set by LiesLabordaten(0), so this decrypts the stored
			// password of lab 0 again, this time through DecryptPassw.
			pw = Program.laborPw;
			if (pw.Length > 0) {
				actPw = Berechnungen.DecryptPassw(pw, 1);
				if (actPw == "^") {
					MessageBox.Show(this,"Das Passwort des Labors konnte nicht gelesen werden. Bitte geben Sie es erneut ein!");
					edLaborPassw.Text = "";
					edLaborPassw.Focus();
				}
				else edLaborPassw.Text = "0000000000";
			}
			else {
				actPw = "";
				edLaborPassw.Text = "";
			}
			start = false;
			// The password check button is only visible when Program.admin is above 0.
			if (Program.admin > 0) simpleButton2.Visible = true;
            else simpleButton2.Visible = false;

            // The refresh button needs a code longer than 10 characters, the same test as in
            // edZugCode_Leave.
            if (edZugCode.Text.Length > 10) { btnRefresh.Enabled = true; }
            else { btnRefresh.Enabled = false; }
			// The "Code zurück" button appears only for Program.admin equal to 2.
			if (Program.admin == 2) codeback.Visible = true;
        }//Konstruktor
		/// <summary>
		/// Ereignis des Eingabefelds Labor Passwort
		/// Sobald die Schreibmarke das Feld verlässt, wird das Passwort gespeichert
		/// im Registrieren wird bestimmt, in welche Ini-Datei gespeichert wird
		/// </summary>
		private void edLaborPassw_Leave(object sender, EventArgs e) {
			// While the placeholder is unchanged, the previous actPw is kept. A null sender also
			// keeps it, so the stored value is written again.
			if (edLaborPassw.Text != "0000000000" && sender != null) actPw = edLaborPassw.Text;
			int invZei = actPw.IndexOf('^');
			// '^' is refused for everyone, and '~' too when Program.admin is 0. Both characters
			// are stripped when LiesLabordaten reads the password back.
			if (invZei < 0 && Program.admin == 0) invZei = actPw.IndexOf('~');
			if (invZei >= 0) {
				MessageBox.Show(this, "im Passwort ist das Zeichen: '^' \nDies ist nicht erlaubt");
				edLaborPassw.Focus();
				return;
			}
			string pw = actPw;
			while (pw.Length < 10) pw += "^";
			string temp = Berechnungen.MkBytesInString(Berechnungen.EncodeBytes(System.Text.Encoding.ASCII.GetBytes(pw)));
			int i = cmbLabNr.SelectedIndex;
			// Writes to the lab chosen in the combo box at this moment, not to actCurSel.
			Program.dntini.WriteIniValue("Labor" + i, "Pw", temp);
		}//edLaborPassw_Leave

        /// <summary>
        /// Click-Ereignis des OK-Buttons
        /// die eingegebenen Daten werden in der ini-Datei gespeichert.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
			//Daten speichern
			int i = cmbLabNr.SelectedIndex;
			// Saves the fields under the selected index; the lab password was already written by
			// its Leave handler.
			Program.laborname = edLaborName.Text;
			Program.laborCode = edZugCode.Text;
			Program.dntini.WriteIniValue("Labor" + i.ToString(), "Name", Program.laborname);
			Program.dntini.WriteIniValue("Labor" + i.ToString(), "Code", Program.laborCode);
			Program.dntini.WriteIniValue("Labor" + i.ToString(), "Identify", edPopIdentify.Text);
			//Pop server
			Program.dntini.WriteIniValue("Pop", "Server", edPopServer.Text);
			Program.dntini.WriteIniValue("Pop", "User", edPopUser.Text);
			Program.dntini.WriteIniValue("Pop", "Port", edPopPort.Text);
			Program.dntini.WriteIniValue("Pop", "SSL", chPopSSL.Checked.ToString());
			// Closing ends the dialog; the POP password was saved earlier by edPopKennwort_Leave.
			Close();
		}//btnOK_Click

		/// <summary>
		/// Ereignis des der Combobox der Laboradressen
		/// hier werden die Daten des gewählten Labors eingelesen
		/// </summary>
		private void cmbLabNr_Leave(object sender, EventArgs e) {
			int i = cmbLabNr.SelectedIndex;
			// This reloads the selected lab only when it is not the lab shown. SelectedIndexChanged
			// saves the edits first, but only when the index actually changed.
			if (i != actCurSel) LiesLabordaten(i);
		}//cmbLabNr_Leave

		/// <summary>
		/// Ereignis des Buttons btnDlgPw,
		/// ruft den Dialog zu Eingabe des Passworts auf, mit welchem die
		/// entsprechende Ini-Datei geschützt wird.
		/// </summary>
		private void btnDlgPw_Click(object sender, EventArgs e) {
			PWzugang.PasswortAendern();
		}//btnDlgPw_Click

		/// <summary>
		/// liest die Daten des Labors aus der entsprechenden Ini-Datei und platziert sie im
		/// Dialogfenster
		/// </summary>
		private void LiesLabordaten(int l) {
			// Fills Program's shared lab fields as well as the dialog fields, so the rest of the
			// program sees the lab last loaded here.
			Program.laborname = Program.dntini.GetIniValue("Labor" + l, "Name", "");
			Program.laborPw = Program.dntini.GetIniValue("Labor" + l, "Pw", "");
			Program.laborCode = Program.dntini.GetIniValue("Labor" + l, "Code", "");
			Program.laborIdentify = Program.dntini.GetIniValue("Labor" + l, "Identify", "Labor eRechnung");
			edPopIdentify.Text = Program.laborIdentify;
			edLaborName.Text = Program.laborname;
			edZugCode.Text = Program.laborCode;
			try {
				string tempInit = Program.laborPw;
				if (tempInit.Length > 0) {
					// Decodes the stored byte string as ASCII and removes the '^' padding and any
					// '~'. A result that is empty after this counts as no password.
					byte[] tempByte = Berechnungen.DecodeBytes(Berechnungen.MkIntInStrToByteArray(tempInit), 0);
					string tempStr = System.Text.Encoding.ASCII.GetString(tempByte);
					tempStr = tempStr.Replace("^", "");
					tempStr = tempStr.Replace("~", "");
					actPw = tempStr;
                    if (actPw == "") edLaborPassw.Text = "";
                    else edLaborPassw.Text = "0000000000";
                }
				else {
					actPw = "";
					edLaborPassw.Text = "";
				}
			}
			catch {
				// Any failure while decoding clears the field so the user types the password
				// again; actPw keeps its earlier value.
				MessageBox.Show(this, "Passwort konnte nicht gelesen werden. Bitte geben Sie es erneut ein!");
				edLaborPassw.Text = "";
				edLaborPassw.Focus();
			}
		}//LiesLabordaten

		/// <summary>
		/// Ereignis des Eingabefeldes für den Zugangscode,
		/// es wird geprüft, ob die Eingabe stimmt. Nach 5 Fehlern, wird die EIngabe gelöscht.
		/// es kann aber immer von neuem geprübert werden
		/// </summary>
		private void edZugCode_Properties_Leave(object sender, EventArgs e) {
			// An empty code is accepted without checks.
			string tempS = edZugCode.Text;
			if (tempS == "") return;
			int anz = 0;
			bool fehler = false;
			// A valid entry has exactly 15 '-' separators, and every other character must lie
			// between '0' and ';', which means digits, ':' or ';'.
			foreach (char c in tempS) {
				if (c == '-') anz++;
				if ((c < '0' || c > ';') && c != '-') fehler = true;
			}
			if ((anz != 15) || fehler) {
				MessageBox.Show(this, "Der Zugangscode wurde nicht korrekt eingegeben\nBitte wiederholen Sie", "Falsche Eingabe");
				edZugCode.Focus();
				return;
			}
			string tempS3 = tempS;
			// A trailing '-' is added when missing, and all '-' become ';', so
			// MkIntInStrToByteArray gets 16 ';'-terminated numbers.
			if (tempS3.LastIndexOf('-') < tempS3.Length - 1) tempS3 += "-";
			tempS3 = tempS3.Replace('-', ';');
			byte[] temp2 = Berechnungen.DecodeBytes(Berechnungen.MkIntInStrToByteArray(tempS3), 1);
			// A null result from DecodeBytes is a wrong code. The first four wrong codes show a
			// message and keep focus here; the fifth and later ones silently clear the field.
			if (temp2 == null) {
				maxFehler++;
				if (maxFehler >= 5) edZugCode.Text = "";
				else {
					// TopMost is lifted briefly so the message box is not hidden behind this form.
					TopMost = false;
					MessageBox.Show(this, "Fehlerhafte Eingabe");
					TopMost = true;
					edZugCode.Focus();
					return;
				}
			}
		}//edZugCode_Properties_Leave

		/// <summary>
		/// Ereignis, wenn ein neues Labor gewählt wird
		/// in LiesLabordaten werden die neuen Daten eingelesen, nachdem die alten gespeichert wurden.
		/// </summary>
		private void cmbLabNr_SelectedIndexChanged(object sender, EventArgs e) {
			// Skipped during construction; see start.
			if (start) return;
			Program.laborname = edLaborName.Text;
			Program.laborCode = edZugCode.Text;
			// The outgoing lab is saved under actCurSel, which still holds the old index at this
			// point.
			Program.dntini.WriteIniValue("Labor" + actCurSel, "Name", Program.laborname);
			Program.dntini.WriteIniValue("Labor" + actCurSel, "Code", Program.laborCode);
			Program.dntini.WriteIniValue("Labor" + actCurSel, "Identify", edPopIdentify.Text);
			actCurSel = cmbLabNr.SelectedIndex;
			LiesLabordaten(actCurSel);
		}//cmbLabNr_SelectedIndexChanged

		/// <summary>
		/// Ereignis des Beendens der Eingabe des Pop-Passworts
		/// das Pop-Passwort wird codiert in die INI-Datei geschreiben.
		/// </summary>
		private void edPopKennwort_Leave(object sender, EventArgs e) {
			// Same rules as edLaborPassw_Leave: the placeholder keeps actPopPw, '^' is refused,
			// '~' too for non-admins, and the value is padded to 10 with '^'.
			if (edPopKennwort.Text != "0000000000" && sender != null) actPopPw = edPopKennwort.Text;
			int invZei = actPopPw.IndexOf('^');
			if (invZei < 0 && Program.admin == 0) invZei = actPopPw.IndexOf('~');
			if (invZei >= 0) {
				MessageBox.Show(this, "im Passwort ist das Zeichen: '^' \nDies ist nicht erlaubt");
				edPopKennwort.Focus();
				return;
			}
			string pw = actPopPw;
			while (pw.Length < 10) pw += "^";
			string temp = Berechnungen.MkBytesInString(Berechnungen.EncodeBytes(System.Text.Encoding.ASCII.GetBytes(pw)));
			// Written under section "POP", while the constructor reads from "Pop".
			Program.dntini.WriteIniValue("POP", "Pw", temp);
		}//edPopKennwort_Leave

		/// <summary>
		/// setzt nacheinander den Fokus auf alle Eingabefelder
		/// </summary>
		private void ZugangsDaten_ResizeEnd(object sender, EventArgs e) {
			// Moving focus from one control to the next raises the Leave handlers of the controls
			// being left, such as password saving and code checks. Type names are compared
			// exactly, so subclasses and CheckEdit are not reached.
			foreach (Control c in Controls) {
				if (c.GetType().Name == "TextEdit") ((DevExpress.XtraEditors.TextEdit)c).Focus();
				if (c.GetType().Name == "ButtonEdit") ((DevExpress.XtraEditors.ButtonEdit)c).Focus();
				if (c.GetType().Name == "SimpleButton") ((DevExpress.XtraEditors.SimpleButton)c).Focus();
				if (c.GetType().Name == "ComboBoxEdit") ((DevExpress.XtraEditors.ComboBoxEdit)c).Focus();
			}
		}//ZugangsDaten_ResizeEnd
		/// <summary>
		/// Prüft, ob die Eingabe des POP-Servers richtig ist und zeigt das Ergebnis im
		/// Messsgesbox an
		/// </summary>
		private void simpleButton1_Click(object sender, EventArgs e) {
			// Tests the values in the fields, not those saved in the ini. int.Parse throws on a
			// bad port, and that ends in the general catch.
			try {
				using (Pop3Client Client = new Pop3Client()) {
					Client.Connect(edPopServer.Text, int.Parse(edPopPort.Text), chPopSSL.Checked);
					// Uses actPopPw, because the field may only show the placeholder.
					Client.Authenticate(edPopUser.Text, actPopPw);
					MessageBox.Show("Glückwunsch!!!\nSie haben sich erfolgreich mit Ihrem Server verbunden", "Erfolgreiche Verbindung");
					Client.Disconnect();
				}
			}
			catch (InvalidLoginException) {
				MessageBox.Show(this, "Der Server akzepiert nicht Ihre Anmeldedaten oder, wenn Sie sich vor\nkurzem mit dem Server verbunden haben, erzwingt dieser vielleicht eine Wartezeit!", "POP3 Server Authentication");
			}
			catch (PopServerNotFoundException) {
				MessageBox.Show(this, "Ihr Server wurde nicht gefunden", "POP3 Abruf");
			}
			catch (PopServerLockedException) {
				MessageBox.Show(this, "Die Mailbox ist gesperrt. Sie ist evtl. schon verbunden?", "POP3 Account Locked");
			}
			catch (LoginDelayException) {
				MessageBox.Show(this, "Login ist nicht erlaubt. Server erzwingt eine Wartezeit. Haben Sie sich mit dem Server vorher schon verbunden?", "POP3 Account Login Delay");
			}
			catch (Exception ex) {
				MessageBox.Show(this, "Beim Abruf von Emails ist ein Fehler aufgetreten oder, wenn Sie sich vor\nKurzem mit dem Server verbunden haben, erzwingt dieser vielleicht eine Wartezeit!\n\n " + ex.Message, "POP3 Abruf");
			}

		}//simpleButton1_Click

		/// <summary>
		/// Dies ist der Klick-Event für eine verstecktes Feld, aus welchem das verschlüsselte Passwort
		/// einzusehen ist.
		/// </summary>
		private void simpleButton2_Click(object sender, EventArgs e) {
			// false gives 0 and true gives 1, picking the stored POP or lab value from the array.
			int autopass = Convert.ToInt16(firstklick);
			string pwpop = Program.dntini.GetIniValue("Pop", "pw", "");
			// The lab value comes from the section of Program.labCurSel, not from the combo
			// selection.
			string pwlabor = Program.dntini.GetIniValue("Labor" + Program.labCurSel, "pw", "");
			string[] a = { pwpop, pwlabor };
			string valz = Berechnungen.DecryptPassw(a[autopass], 1);
			string valp;
			// textEdit1 shows the password in memory, textEdit2 the decrypted stored value, and
			// textEdit3 names which password is shown. The two passwords alternate from one click
			// to the next.
			if (firstklick) {
				textEdit3.Text = "Labor";
				valp = actPw;
				firstklick = false;
			}
			else {
				textEdit3.Text = "Pop3";
				valp = actPopPw;
				firstklick = true;
			}
			textEdit1.Visible = true;
			textEdit2.Visible = true;
			textEdit3.Visible = true;
			textEdit1.Text = valp;
			textEdit2.Text = valz;
		}//end_of_method_simpleButton2_Click

        /// <summary>
        /// Enables the refresh button only for codes longer than 10 characters.
        /// </summary>
        private void edZugCode_Leave(object sender, EventArgs e)
        {
            if (edZugCode.Text.Length > 10) { btnRefresh.Enabled = true; return; }
            btnRefresh.Enabled = false;
         }//edZugCode_Leave

        private void Click_for_Backup(object sender, EventArgs e)
        {
            // Wired to DoubleClick and casts e to MouseEventArgs; only a right-button event with
            // Clicks equal to 2 sets the backup switch.
            if (((System.Windows.Forms.MouseEventArgs)e).Button == MouseButtons.Right)
                if (((MouseEventArgs)e).Clicks == 2)
                {
                    // Sets BACKUP/SW to "1" and marks the label with a red "A"; nothing here sets
                    // it back.
                    Program.dntini.WriteIniValue("BACKUP", "SW", "1");
                    labelControl10.Text = "A";
                    labelControl10.Appearance.BackColor = Color.Red;
                }//Backupservice aktiviert
        }//end _of_ClickEvent

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try {
                // The access code is decoded and split at ';'; its first two parts go to
                // GetFromServer.
                string[] retCode = BrideMex.Berechnungen.TeileMultpStrings(BrideMex.Berechnungen.GetDecodedString(edZugCode.Text), ';', true);
                // A return value of 2 counts as success: the field takes Program.laborCode and
                // btnOK_Click saves everything and closes the form.
                if (BrideMex.Berechnungen.GetFromServer(retCode[0], retCode[1], -1, true) == 2) {
                    edZugCode.Text = Program.laborCode;
                    MessageBox.Show("Der Zugangscode wurde erfolgreich aktualisiert.");
                    btnOK_Click(null, null);
                }
                else MessageBox.Show("Zur Zeit ist kein neuer Zugangscode für Ihre Praxis verfügbar");
            }
            catch
            {
            }
        }

        private void codeback_Click(object sender, EventArgs e)
        {
            string bakcode = "";
            string code = "";
            // Goes over Program.anzLabors sections, while the combo box is filled from
            // Settings.Default.anzLab.
            for (int i = 0; i < Program.anzLabors; i++){
                bakcode = Program.dntini.GetIniValue("Labor" + i , "BakCode", "");
                code = Program.dntini.GetIniValue("Labor" + i, "Code", "");
                // Only a lab with an empty Code and a BakCode longer than 10 characters gets the
                // backup restored, and its Zaehler is reset to "0".
                if(bakcode.Length > 10 && code == "") {
                    Program.dntini.WriteIniValue("Labor" + i, "Code", bakcode);
                    Program.dntini.WriteIniValue("Labor" + i, "Zaehler", "0");
                }
            }
            this.Close();
        }
		/// <summary>
		/// Disposes the designer components container only when disposing is true, then lets the
		/// base form release the rest.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		#pragma warning disable
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZugangsDaten));
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.labelText = new DevExpress.XtraEditors.LabelControl();
			this.btnDlgPw = new DevExpress.XtraEditors.SimpleButton();
			this.edLaborPassw = new DevExpress.XtraEditors.TextEdit();
			this.edZugCode = new DevExpress.XtraEditors.TextEdit();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.edLaborName = new DevExpress.XtraEditors.TextEdit();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.cmbLabNr = new DevExpress.XtraEditors.ComboBoxEdit();
			this.edPopIdentify = new DevExpress.XtraEditors.TextEdit();
			this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.edPopServer = new DevExpress.XtraEditors.TextEdit();
			this.edPopUser = new DevExpress.XtraEditors.TextEdit();
			this.edPopKennwort = new DevExpress.XtraEditors.TextEdit();
			this.edPopPort = new DevExpress.XtraEditors.TextEdit();
			this.chPopSSL = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.c1SizerLight1 = new C1.Win.C1Sizer.C1SizerLight(this.components);
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
			this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
			this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
			this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
			this.codeback = new DevExpress.XtraEditors.SimpleButton();
			this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.edLaborPassw.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edZugCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edLaborName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbLabNr.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edPopIdentify.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edPopServer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edPopUser.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edPopKennwort.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edPopPort.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chPopSSL.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1SizerLight1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.ImageOptions.Image")));
			this.btnOK.Location = new System.Drawing.Point(693, 423);
			this.btnOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(87, 28);
			this.btnOK.TabIndex = 25;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// labelText
			// 
			this.labelText.Location = new System.Drawing.Point(15, 300);
			this.labelText.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.labelText.Name = "labelText";
			this.labelText.Size = new System.Drawing.Size(0, 16);
			this.labelText.TabIndex = 17;
			// 
			// btnDlgPw
			// 
			this.btnDlgPw.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDlgPw.ImageOptions.Image")));
			this.btnDlgPw.Location = new System.Drawing.Point(28, 423);
			this.btnDlgPw.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnDlgPw.Name = "btnDlgPw";
			this.btnDlgPw.Size = new System.Drawing.Size(523, 28);
			this.btnDlgPw.TabIndex = 10;
			this.btnDlgPw.Text = "Diesen Dialog mit Passwort schützen | oder das vorhandene Passwort ändern";
			this.btnDlgPw.Click += new System.EventHandler(this.btnDlgPw_Click);
			// 
			// edLaborPassw
			// 
			this.edLaborPassw.EnterMoveNextControl = true;
			this.edLaborPassw.Location = new System.Drawing.Point(164, 102);
			this.edLaborPassw.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.edLaborPassw.Name = "edLaborPassw";
			this.edLaborPassw.Properties.PasswordChar = '●';
			this.edLaborPassw.Size = new System.Drawing.Size(241, 22);
			this.edLaborPassw.TabIndex = 2;
			this.edLaborPassw.ToolTip = "Das Passwort, welches Ihnen Ihr Dentallabor zum entschlüsseln der XML-Dateien geg" +
    "eben hat";
			this.edLaborPassw.Leave += new System.EventHandler(this.edLaborPassw_Leave);
			// 
			// edZugCode
			// 
			this.edZugCode.EditValue = "";
			this.edZugCode.EnterMoveNextControl = true;
			this.edZugCode.Location = new System.Drawing.Point(164, 134);
			this.edZugCode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.edZugCode.Name = "edZugCode";
			this.edZugCode.Properties.Mask.SaveLiteral = false;
			this.edZugCode.Properties.Leave += new System.EventHandler(this.edZugCode_Properties_Leave);
			this.edZugCode.Size = new System.Drawing.Size(449, 22);
			this.edZugCode.TabIndex = 3;
			this.edZugCode.ToolTip = "Eingabe einer Zahlenkolonne, die bei einem Serverdownload der XML-Dateien erwarte" +
    "t wird.";
			this.edZugCode.Leave += new System.EventHandler(this.edZugCode_Leave);
			// 
			// labelControl4
			// 
			this.labelControl4.Location = new System.Drawing.Point(28, 138);
			this.labelControl4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(75, 16);
			this.labelControl4.TabIndex = 20;
			this.labelControl4.Text = "Zugangscode";
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(28, 106);
			this.labelControl2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(88, 16);
			this.labelControl2.TabIndex = 21;
			this.labelControl2.Text = "Labor Passwort";
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(28, 74);
			this.labelControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(103, 16);
			this.labelControl1.TabIndex = 22;
			this.labelControl1.Text = "Fremdlabor Name";
			// 
			// edLaborName
			// 
			this.edLaborName.EnterMoveNextControl = true;
			this.edLaborName.Location = new System.Drawing.Point(164, 70);
			this.edLaborName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.edLaborName.Name = "edLaborName";
			this.edLaborName.Size = new System.Drawing.Size(373, 22);
			this.edLaborName.TabIndex = 1;
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(28, 42);
			this.labelControl3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(124, 16);
			this.labelControl3.TabIndex = 23;
			this.labelControl3.Text = "interne Labornummer";
			// 
			// cmbLabNr
			// 
			this.cmbLabNr.Location = new System.Drawing.Point(164, 38);
			this.cmbLabNr.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.cmbLabNr.Name = "cmbLabNr";
			this.cmbLabNr.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbLabNr.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbLabNr.Size = new System.Drawing.Size(59, 22);
			this.cmbLabNr.TabIndex = 0;
			this.cmbLabNr.SelectedIndexChanged += new System.EventHandler(this.cmbLabNr_SelectedIndexChanged);
			this.cmbLabNr.Leave += new System.EventHandler(this.cmbLabNr_Leave);
			// 
			// edPopIdentify
			// 
			this.edPopIdentify.EditValue = "Labor eRechnung";
			this.edPopIdentify.EnterMoveNextControl = true;
			this.edPopIdentify.Location = new System.Drawing.Point(164, 166);
			this.edPopIdentify.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.edPopIdentify.Name = "edPopIdentify";
			this.edPopIdentify.Size = new System.Drawing.Size(166, 22);
			this.edPopIdentify.TabIndex = 4;
			this.edPopIdentify.ToolTip = "Die Mails werden durch den Text der Betreffzeile identifiziert. Dieser darf nich" +
    "t verändert werden und wird vom Labor vorgegeben.";
			// 
			// labelControl9
			// 
			this.labelControl9.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.labelControl9.Location = new System.Drawing.Point(28, 170);
			this.labelControl9.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.labelControl9.Name = "labelControl9";
			this.labelControl9.Size = new System.Drawing.Size(73, 16);
			this.labelControl9.TabIndex = 19;
			this.labelControl9.Text = "Identifikation";
			// 
			// simpleButton1
			// 
			this.simpleButton1.Location = new System.Drawing.Point(650, 309);
			this.simpleButton1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(128, 28);
			this.simpleButton1.TabIndex = 26;
			this.simpleButton1.Text = "Verbindungstest";
			this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
			// 
			// edPopServer
			// 
			this.edPopServer.EnterMoveNextControl = true;
			this.edPopServer.Location = new System.Drawing.Point(164, 279);
			this.edPopServer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.edPopServer.Name = "edPopServer";
			this.edPopServer.Size = new System.Drawing.Size(404, 22);
			this.edPopServer.TabIndex = 5;
			this.edPopServer.ToolTip = "Der Servername von dem die Mails abgeholt werden sollen.";
			// 
			// edPopUser
			// 
			this.edPopUser.EnterMoveNextControl = true;
			this.edPopUser.Location = new System.Drawing.Point(164, 313);
			this.edPopUser.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.edPopUser.Name = "edPopUser";
			this.edPopUser.Size = new System.Drawing.Size(404, 22);
			this.edPopUser.TabIndex = 6;
			this.edPopUser.ToolTip = "Der Benutzername um sich am Server anzumelden. (Häufig ist das die Email-Adresse";
			// 
			// edPopKennwort
			// 
			this.edPopKennwort.EnterMoveNextControl = true;
			this.edPopKennwort.Location = new System.Drawing.Point(164, 346);
			this.edPopKennwort.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.edPopKennwort.Name = "edPopKennwort";
			this.edPopKennwort.Properties.PasswordChar = '●';
			this.edPopKennwort.Size = new System.Drawing.Size(272, 22);
			this.edPopKennwort.TabIndex = 7;
			this.edPopKennwort.ToolTip = "Es wird der Zugangscode für dem Pop Server eingegeben.";
			this.edPopKennwort.Leave += new System.EventHandler(this.edPopKennwort_Leave);
			// 
			// edPopPort
			// 
			this.edPopPort.EditValue = ((short)(110));
			this.edPopPort.EnterMoveNextControl = true;
			this.edPopPort.Location = new System.Drawing.Point(164, 379);
			this.edPopPort.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.edPopPort.Name = "edPopPort";
			this.edPopPort.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edPopPort.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edPopPort.Properties.Mask.EditMask = "n0";
			this.edPopPort.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.edPopPort.Properties.MaxLength = 4;
			this.edPopPort.Size = new System.Drawing.Size(58, 22);
			this.edPopPort.TabIndex = 9;
			this.edPopPort.ToolTip = "Standardport ist 110 bei SSL-Verschlüsselung  995";
			// 
			// chPopSSL
			// 
			this.chPopSSL.Location = new System.Drawing.Point(26, 379);
			this.chPopSSL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.chPopSSL.Name = "chPopSSL";
			this.chPopSSL.Properties.Caption = "SSL";
			this.chPopSSL.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.chPopSSL.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chPopSSL.Size = new System.Drawing.Size(64, 24);
			this.chPopSSL.TabIndex = 8;
			// 
			// labelControl8
			// 
			this.labelControl8.Location = new System.Drawing.Point(28, 350);
			this.labelControl8.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.labelControl8.Name = "labelControl8";
			this.labelControl8.Size = new System.Drawing.Size(52, 16);
			this.labelControl8.TabIndex = 16;
			this.labelControl8.Text = "Passwort";
			// 
			// labelControl7
			// 
			this.labelControl7.Location = new System.Drawing.Point(28, 316);
			this.labelControl7.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.labelControl7.Name = "labelControl7";
			this.labelControl7.Size = new System.Drawing.Size(82, 16);
			this.labelControl7.TabIndex = 15;
			this.labelControl7.Text = "Benutzername";
			// 
			// labelControl6
			// 
			this.labelControl6.Location = new System.Drawing.Point(28, 283);
			this.labelControl6.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(63, 16);
			this.labelControl6.TabIndex = 14;
			this.labelControl6.Text = "Pop Server";
			// 
			// labelControl5
			// 
			this.labelControl5.Location = new System.Drawing.Point(124, 384);
			this.labelControl5.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(23, 16);
			this.labelControl5.TabIndex = 0;
			this.labelControl5.Text = "Port";
			// 
			// c1SizerLight1
			// 
			this.c1SizerLight1.Enabled = false;
			this.c1SizerLight1.ResizeFonts = false;
			this.c1SizerLight1.SetAutoResize(this, false);
			// 
			// simpleButton2
			// 
			this.simpleButton2.Location = new System.Drawing.Point(693, 455);
			this.simpleButton2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(87, 28);
			this.simpleButton2.TabIndex = 27;
			this.simpleButton2.Text = "CheckPw";
			this.simpleButton2.Visible = false;
			this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
			// 
			// textEdit1
			// 
			this.textEdit1.EnterMoveNextControl = true;
			this.textEdit1.Location = new System.Drawing.Point(29, 459);
			this.textEdit1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Size = new System.Drawing.Size(272, 22);
			this.textEdit1.TabIndex = 11;
			this.textEdit1.ToolTip = "Es wird der Zugangscode für dem Pop Server eingegeben.";
			this.textEdit1.Visible = false;
			// 
			// textEdit2
			// 
			this.textEdit2.EnterMoveNextControl = true;
			this.textEdit2.Location = new System.Drawing.Point(308, 459);
			this.textEdit2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.textEdit2.Name = "textEdit2";
			this.textEdit2.Size = new System.Drawing.Size(272, 22);
			this.textEdit2.TabIndex = 12;
			this.textEdit2.ToolTip = "Es wird der Zugangscode für dem Pop Server eingegeben.";
			this.textEdit2.Visible = false;
			// 
			// textEdit3
			// 
			this.textEdit3.EnterMoveNextControl = true;
			this.textEdit3.Location = new System.Drawing.Point(587, 459);
			this.textEdit3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.textEdit3.Name = "textEdit3";
			this.textEdit3.Size = new System.Drawing.Size(99, 22);
			this.textEdit3.TabIndex = 13;
			this.textEdit3.ToolTip = "Es wird der Zugangscode für dem Pop Server eingegeben.";
			this.textEdit3.Visible = false;
			// 
			// simpleButton3
			// 
			this.simpleButton3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.simpleButton3.Appearance.Options.UseTextOptions = true;
			this.simpleButton3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.simpleButton3.Enabled = false;
			this.simpleButton3.Location = new System.Drawing.Point(0, 2);
			this.simpleButton3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.simpleButton3.Name = "simpleButton3";
			this.simpleButton3.Size = new System.Drawing.Size(792, 28);
			this.simpleButton3.TabIndex = 24;
			this.simpleButton3.Text = "       Labor Daten";
			// 
			// simpleButton4
			// 
			this.simpleButton4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.simpleButton4.Appearance.Options.UseTextOptions = true;
			this.simpleButton4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.simpleButton4.Enabled = false;
			this.simpleButton4.Location = new System.Drawing.Point(0, 210);
			this.simpleButton4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.simpleButton4.Name = "simpleButton4";
			this.simpleButton4.Size = new System.Drawing.Size(792, 28);
			this.simpleButton4.TabIndex = 18;
			this.simpleButton4.Text = "       Pop3 Server Zugangsdaten";
			// 
			// btnRefresh
			// 
			this.btnRefresh.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.ImageOptions.Image")));
			this.btnRefresh.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnRefresh.Location = new System.Drawing.Point(616, 133);
			this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(27, 28);
			this.btnRefresh.TabIndex = 28;
			this.btnRefresh.ToolTip = "neuen Zugangscode vom Server holen";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// codeback
			// 
			this.codeback.Location = new System.Drawing.Point(693, 133);
			this.codeback.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.codeback.Name = "codeback";
			this.codeback.Size = new System.Drawing.Size(87, 28);
			this.codeback.TabIndex = 29;
			this.codeback.Text = "Code zurück";
			this.codeback.Visible = false;
			this.codeback.Click += new System.EventHandler(this.codeback_Click);
			// 
			// labelControl10
			// 
			this.labelControl10.Location = new System.Drawing.Point(759, 190);
			this.labelControl10.Name = "labelControl10";
			this.labelControl10.Size = new System.Drawing.Size(24, 16);
			this.labelControl10.TabIndex = 30;
			this.labelControl10.Text = "      ";
			this.labelControl10.DoubleClick += new System.EventHandler(this.Click_for_Backup);
			// 
			// ZugangsDaten
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(792, 497);
			this.Controls.Add(this.labelControl10);
			this.Controls.Add(this.codeback);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.simpleButton4);
			this.Controls.Add(this.simpleButton3);
			this.Controls.Add(this.simpleButton1);
			this.Controls.Add(this.edPopIdentify);
			this.Controls.Add(this.edPopServer);
			this.Controls.Add(this.edPopUser);
			this.Controls.Add(this.simpleButton2);
			this.Controls.Add(this.edPopKennwort);
			this.Controls.Add(this.labelControl9);
			this.Controls.Add(this.edPopPort);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.chPopSSL);
			this.Controls.Add(this.edLaborName);
			this.Controls.Add(this.labelControl8);
			this.Controls.Add(this.textEdit3);
			this.Controls.Add(this.labelControl7);
			this.Controls.Add(this.cmbLabNr);
			this.Controls.Add(this.labelControl6);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.labelControl5);
			this.Controls.Add(this.textEdit1);
			this.Controls.Add(this.labelControl3);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.textEdit2);
			this.Controls.Add(this.labelControl4);
			this.Controls.Add(this.labelText);
			this.Controls.Add(this.edLaborPassw);
			this.Controls.Add(this.edZugCode);
			this.Controls.Add(this.btnDlgPw);
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ZugangsDaten.IconOptions.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "ZugangsDaten";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ZugangsDaten";
			this.TopMost = true;
			this.ResizeEnd += new System.EventHandler(this.ZugangsDaten_ResizeEnd);
			((System.ComponentModel.ISupportInitialize)(this.edLaborPassw.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edZugCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edLaborName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbLabNr.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edPopIdentify.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edPopServer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edPopUser.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edPopKennwort.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edPopPort.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chPopSSL.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1SizerLight1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#pragma warning restore
		#endregion
	}//ZugangsDaten
}//namespace
