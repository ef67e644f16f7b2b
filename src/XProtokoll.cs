/*
 * Holds one record built from an array of at least six text fields, turning its numeric status and
 * result columns into display text, and appends dated lines to a log file. The parameterless
 * constructor sets empty strings and "0" defaults, while the array constructor leaves as null any
 * field it cannot fill.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace BrideMex
{
	class XProtokoll
	{
		private DateTime m_Datum;
		public DateTime sDatum
		{
			get { return m_Datum; }
			set{ m_Datum = value;}
		}
		private string m_Pfad;
		public string pfad
		{
			get { return m_Pfad; }
			set{ m_Pfad = value;}
		}
		private string m_sender;
		public string sender
		{
			get { return m_sender; }
			set{ m_sender = value;}
		}
		private string m_dateiName;
		public string dateiName
		{
			get { return m_dateiName; }
			set{ m_dateiName = value;}
		}
		private string m_empfangen;
		public string empfangen
		{
			get { return m_empfangen; }
			set{ m_empfangen = value;}
		}
        private string m_ok;
        public string ok
        {
            get { return m_ok; }
            set { m_ok = value; }
        }
        public XProtokoll()
		{
			sDatum = DateTime.MinValue;
			pfad = "";
			sender = "";
			dateiName = "";
			empfangen = "0";
			ok = "0";
		}

		/// <summary>
		/// With a null array, or one shorter than six entries, every string property stays null,
		/// unlike the defaults of the parameterless constructor.
		/// </summary>
		public XProtokoll(string[] s)
		{
			if (s != null)
			{
				sDatum = DateTime.MinValue;
				if (s.Length >= 6)
				{
					if (s[1] != null)
					{
						dateiName = s[1];
					}
					if (s[0] != null)
					{
						DateTime dt;
						// A failed parse leaves dt at default(DateTime), which equals
						// DateTime.MinValue.
						DateTime.TryParse(s[0], out dt);
						sDatum = dt;
					}
					if (s[2] != null)
					{
						int i;
						// Unparseable text leaves i at 0. The four checks run in order, so a later
						// matching check overwrites the text set by an earlier one.
						int.TryParse(s[2], out i);
						if (Berechnungen.IstIn(1, i)) empfangen = "eMail gelesen";
						if (Berechnungen.IstIn(2, i)) empfangen = "Datei vom Server";
						if (Berechnungen.IstIn(4, i)) empfangen = "entschlüsselt";
						if (Berechnungen.IstIn(8, i)) empfangen = "gelöscht";
					}
                    if (s[3] != null)
                    {
                        pfad = s[3];
                    }
                    if (s[4] != null)
                    {
                        sender = s[4];
                    }
                    if (s[5] != null)
                    {
                        // Any value other than "0" or "1" leaves ok null.
                        if (s[5] == "0") ok = "Fehler";
                        if (s[5] == "1") ok = "OK";
                    }
				}
			}
		}

        internal bool WriteLog(string txt, bool log = true)
        {
            // Disabled logging still reports success.
            if (!log) return true;
            try
            {
                String fileName = ".\\DTReceive.log";
                String aString = DateTime.Now.ToShortDateString() + ";";
                aString = aString + txt;
                FileStream fS = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write);
                StreamWriter sW = new StreamWriter(fS);
                // Seeking to the end appends the new line instead of overwriting the file from its
                // start.
                sW.BaseStream.Seek(0, SeekOrigin.End);
                sW.WriteLine(aString);
                sW.Close();
                fS.Close();
                return true;
            }catch { return false; }
        }
    }
}
