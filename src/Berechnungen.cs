/*
 * Gathers static helpers for receiving lab invoices: file housekeeping, splitting of separator
 * lists, Triple DES encoding of short strings kept as "n;n;n;" byte lists, whole-file 3DES with
 * log entries, extraction of invoice data into 20-slot string arrays, and download of invoice
 * files from a TCP server or a POP3 mailbox. Shared state sits in static Program fields: the INI
 * reader dntini, the current lab's name, password and code, the salt salz, and the dialogs daF and
 * dlg. LiesLabordaten must fill the lab fields before GetFromServer or the log entries read them.
 * CheckVersion decides which reader parses a file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using OpenPop.Pop3;
using OpenPop.Pop3.Exceptions;
using OpenPop.Mime;
using System.Windows.Forms;
using EAGetMail;

namespace BrideMex
{
    /// <summary>
    /// All members are static and keep no state of their own. Everything they share is read from or
    /// written to Program fields, the INI file behind Program.dntini, or the log written through
    /// XProtokoll.
    /// </summary>
    public class Berechnungen
    {
        //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// prüft, ob Datei vorhanden ist
        /// </summary>
        /// <param name="dateiName">Dateiname</param>
        /// <returns></returns>
        public static bool CheckDatei(string dateiName)
        {
            // FileInfo.Exists is false for a directory path as well as for a missing file, so only
            // regular files count as present.
            FileInfo dteiInf = new FileInfo(dateiName);

            return dteiInf.Exists;
        }
        /// <summary>
        /// Dateidatum bestimmen
        /// </summary>
        /// <param name="dateiName"> Datei </param>
        /// <returns> Datum als string </returns>
        public static string GetDateiDatum(string dateiName)
        {
            FileInfo dteiInf = new FileInfo(dateiName);

            // A missing file gives null rather than an empty string, so callers can tell "no file"
            // apart from a formatted date.
            if (!dteiInf.Exists)
            {
                return null;
            }

            // LastWriteTime is local time, and ToString formats it with the current culture, so
            // the text differs between machines with different regional settings.
            return dteiInf.LastWriteTime.ToString();
        }
        /// <summary>
        /// Delete Dateien, wie es im int w bestimmt ist (Bits)
        /// </summary>
        /// <param name="dateiName">Dateiname</param>
        /// <param name="wie">Bit gesetzt für zu löschende Datei</param>
        public static void DateiDel(string dateiName, int wie = 1, string sichPfad = "")
        {
            string dtTmp;
            string dtName;
            int index;

            // dtTmp becomes the full path without its extension and dtName the file name with
            // extension, e.g. C:\in\a.pdf gives C:\in\a and a.pdf. A path without any '.' makes
            // Substring(0, -1) throw ArgumentOutOfRangeException before any file is touched.
            index = dateiName.LastIndexOf('.');
            dtTmp = dateiName.Substring(0, index);
            index = dateiName.LastIndexOf('\\');
            dtName = dateiName.Substring(index + 1);

            // Bit 1 of wie selects the named file itself. wie = 5 (bits 1 and 4) removes the file
            // and its sibling .ZIP but keeps the .XMLS.
            if (IstIn(1, wie))
            {
                FileInfo fi = new FileInfo(dateiName);

                if (fi.Exists)
                {
                    // With a backup folder given, the file is copied there first, overwriting any
                    // copy of the same name, and only then deleted; a failing copy throws before
                    // the delete runs.
                    if (sichPfad != "")
                    {
                        fi.CopyTo(string.Format("{0}\\{1}", sichPfad, dtName), true);
                    }
                    fi.Delete();
                }
            }
            // dtName is recomputed as the bare base name (a in the example above), so the sibling
            // backups are written as a.XMLS and a.ZIP.
            index = dtTmp.LastIndexOf('\\');
            dtName = dtTmp.Substring(index + 1);

            // Bit 2 selects the sibling with the same base name and the extension .XMLS.
            if (IstIn(2, wie))
            {
                FileInfo fi = new FileInfo(dtTmp + ".XMLS");

                if (fi.Exists)
                {
                    if (sichPfad != "")
                    {
                        fi.CopyTo(string.Format("{0}\\{1}.XMLS", sichPfad, dtName), true);
                    }
                    fi.Delete();
                }
            }

            // Bit 4 selects the sibling .ZIP. Bits are checked independently, so any combination
            // of the three flags works in one call.
            if (IstIn(4, wie))
            {
                FileInfo fi = new FileInfo(dtTmp + ".ZIP");

                if (fi.Exists)
                {
                    if (sichPfad != "")
                    {
                        fi.CopyTo(string.Format("{0}\\{1}.ZIP", sichPfad, dtName), true);
                    }
                    fi.Delete();
                }
            }
        }

        public static void RenDatei(string quelle, string ziel)
        {
            // File.Move does not overwrite an existing target, so a failure falls back to
            // copy-with-overwrite followed by deleting the source.
            try
            {
                File.Move(quelle, ziel);
            }
            catch
            {
                // If copy or delete also fails, the source is deleted only when the target already
                // exists, so the data is never left without at least one copy.
                try
                {
                    File.Copy(quelle, ziel, true);
                    File.Delete(quelle);
                }
                catch
                {
                    try
                    {
                        // Every failure is swallowed and nothing is returned, so a caller must
                        // check the file system itself to learn whether the rename happened.
                        if (File.Exists(ziel)) File.Delete(quelle);
                    }
                    catch
                    {
                    }
                }
            }
        }
        public static void CopyDatei(string quelle, string ziel)
        {
            try
            {
                // Overwrites an existing target; any failure (missing source, locked target, bad
                // path) is swallowed silently.
                File.Copy(quelle, ziel, true);
            }
            catch
            {
            }
        }
        internal static void LiesLabordaten(int l, int was = 1)
        {
            // Reads the keys Name, Pw, Code and Logo of INI section "Labor" + l into the shared
            // Program fields; missing keys become empty strings. For l = 2 the section is Labor2.
            Program.laborname = Program.dntini.GetIniValue("Labor" + l.ToString(),
                   "Name", "");
            Program.laborPw = Program.dntini.GetIniValue("Labor" + l.ToString(),
                                    "Pw", "");

            Program.laborCode = Program.dntini.GetIniValue("Labor" + l.ToString(),
                                "Code", "");
            Program.laborLogo = Program.dntini.GetIniValue("Labor" + l.ToString(),
                                "Logo", "");

            // With was == 0 the password stays in its stored encoded form, for callers that only
            // need name, code or logo.
            if (was == 0)
            {
                return;
            }
            // Passwort entschlüsseln
            try
            {
                // The stored password is a "n;n;n;" byte list. It is turned into bytes, decoded
                // with DecodeBytes, read as ASCII, and then the padding characters '^' and '~' are
                // stripped.
                string crypt = Program.laborPw;
                if (crypt.Length > 0)
                {
                    // MkIntInStrToByteArray returns null for fewer than two entries, DecodeBytes
                    // passes that null on, and GetString then throws, so such input ends in the
                    // catch below.
                    byte[] cBytes = Berechnungen.DecodeBytes(
                                        MkIntInStrToByteArray(crypt));
                    Program.laborPw = System.Text.Encoding.ASCII.GetString(cBytes);
                    Program.laborPw = Program.laborPw.Replace("^", "");
                    Program.laborPw = Program.laborPw.Replace("~", "");

                }
                else
                {
                    Program.laborPw = "";
                }
            }
            catch
            {
                // Any decoding failure shows a message and leaves an empty password, so later
                // logins proceed with no password instead of the encoded text.
                MessageBox.Show(Program.daF,
                    "Passwort konnte nicht gelesen werden. Bitte geben Sie es erneut ein!");
                Program.laborPw = "";
            }
        }
        /// <summary>
        /// Digits from String
        /// </summary>
        /// <param name="s"> String mit Trennzeichen t </param>
        /// <param name="t"> Trennzeichen </param>
        /// <returns></returns>
        public static string[] TeileMultpStrings(string s, char t = ';',
                                bool mStr = true)
        {
            // Splits s at every t and returns one array entry per field; by default (mStr true) a
            // single field counts as failure and gives null.
            int count = 0, m = 0;

            // Null returns null, but an empty string is not caught here: reading its last
            // character throws IndexOutOfRangeException.
            if (s == null)
            {
                return null;
            }
            // letztes Trennzeichen sorgt sonst für falsche Anzahl
            if (s[s.Length - 1] != t)
            {
                s = s + t;
            }
            // After the trailing separator is ensured, the number of separators equals the number
            // of fields, e.g. "1;2;3" becomes "1;2;3;" with count 3.
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == t)
                {
                    count++;
                }
            }
            // With fewer than two fields, mStr true gives null; mStr false returns a one-element
            // array holding the text with every ';' removed, e.g. "abc" gives ["abc"].
            if (count < 2)
            {
                if (count == 0 | mStr)
                {
                    return null;
                }
                else
                {
                    if (s == null || s == "")
                    {
                        return null;
                    }
                    string[] test = new string[count];
                    // This branch always removes ';', not t, so with another separator the
                    // appended t stays in the single field.
                    s = s.Replace(";", "");
                    test[0] = s;

                    return test;
                }
            }

            // Characters are appended to the current field until a separator moves m to the next
            // one; fields with no characters stay null.
            string[] strs = new string[count];

            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != t)
                {
                    strs[m] = strs[m] + s[i];
                }
                else
                {

                    m++;
                }
            }
            // Empty fields between adjacent separators are reported as "0", e.g. "1;;3" gives
            // ["1", "0", "3"], which keeps numeric parsing by callers such as
            // MkIntInStrToByteArray from failing.
            for (int i = 0; i < count; i++)
            {
                if (strs[i] == null)
                {
                    strs[i] = "0";
                }
            }
            return strs;
        }
        /// <summary>
        /// Ist Wert in?
        /// </summary>
        /// <param name="n_ist">Wert</param>
        /// <param name="n_in">Wert in?</param>
        /// <returns></returns>
        public static bool IstIn(int n_ist, int n_in)
        {
            // True when the two values share at least one set bit, e.g. IstIn(2, 6) is true and
            // IstIn(1, 6) false; a zero on either side always gives false.
            if ((n_ist & n_in) == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Berechnet eine einfache Checksumme aus den Ziffern eines Strings
        /// </summary>
        /// <param name="s"> String</param>
        /// <returns> Checksumme </returns>
        public static int GetChecksum(string s)
        {
            int checkSum = 0;
            string st;
            foreach (char c in s)
            {
                // The range '/' < c < ':' is exactly the ASCII digits 0 to 9; each adds its value
                // and all other characters are ignored, so "a1b23" gives 6. A null string throws.
                if (c > '/' && c < ':')
                {
                    st = c.ToString();
                    checkSum += int.Parse(st);
                }

            }
            return checkSum;
        }

        /// <summary>
        /// encrypt für int
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        internal static decimal EncryptNum(decimal d)
        {
            // Applies a fixed chain of multiply, add and divide steps that decryptNum undoes in
            // reverse order. For d = 0: 3219 * 3.91 = 12586.29, + 117 = 12703.29, / 2 = 6351.645,
            // * 17.99 = 114266.09355, + 55974.43 = 170240.52355.
            return ((((((d * (decimal)7.34) + ((decimal)3219)) *
                (decimal)3.91) + (decimal)117) / (decimal)2) * (decimal)17.99)
                + (decimal)55974.43;

        }
        /// <summary>
        /// decrypt für int
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        internal static decimal decryptNum(decimal d)
        {
            // Each step inverts one step of EncryptNum in reverse order. Decimal division rounds
            // to about 28 significant digits, so a round trip may differ from the input in its
            // last decimal places.
            return (((((((d - (decimal)55974.43) / (decimal)17.99) *
                        2) - (decimal)117) / (decimal)3.91) - (decimal)3219) / (decimal)7.34);
        }
        /// <summary>
        /// Serielle Codierung von Byte Array 1
        /// </summary>
        /// <param name="sourceBytes"></param>
        /// <returns></returns>
        public static byte[] EncodeBytes(byte[] sourceBytes)
        {
            // The key and IV are built in and are the same as in DecodeBytes, so only output of
            // this method can be decoded there. TripleDESCryptoServiceProvider defaults to CBC
            // mode with PKCS7 padding.
            byte[] key = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08,
                             0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10,
                             0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18};
            byte[] iv = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

            using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider())
            {
                int position = 0;

                // The output buffer is fixed at 1024 bytes. Input whose padded length exceeds it
                // makes a transform or copy throw, which the catch turns into a message box and a
                // partially filled result.
                byte[] targetBytes = new byte[1024];
                int sourceByteSize = sourceBytes.Length;

                ICryptoTransform encryptor = des.CreateEncryptor(key, iv);

                int block = encryptor.InputBlockSize;

                {
                    try
                    {
                        if (encryptor.CanTransformMultipleBlocks)
                        {
                            int count = 0;

                            // Full input blocks are encrypted in place order; the final call
                            // encrypts the remainder and adds PKCS7 padding, so the output length
                            // is the input length rounded up to the next multiple of the block
                            // size, e.g. 8 bytes in give 16 out.
                            while ((sourceByteSize - position) >= block)
                            {
                                count = encryptor.TransformBlock(sourceBytes, position,
                                                                    block, targetBytes, position);
                                position = position + count;
                            }
                            // TransformFinalBlock returns a new array, which is copied into the
                            // buffer right after the blocks already written.
                            encryptor.TransformFinalBlock(sourceBytes,
                            position, sourceByteSize - position).CopyTo(targetBytes, position);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(Program.daF, "Nicht erwarteter Fehler:" + e);
                    }
                    // A transform that cannot be reused is disposed here; the encryptor is created
                    // fresh on every call anyway.
                    if (!encryptor.CanReuseTransform)
                    {
                        encryptor.Dispose();
                    }
                    // TrimArray cuts the 1024-byte buffer at the first pair of consecutive zero
                    // bytes, so the result ends where the unused zero tail begins.
                    return TrimArray(targetBytes);
                }
            }
        }
        /// <summary>
        /// Serielle DeCodierung von Byte Array
        /// </summary>
        /// <param name="sourceBytes"></param>
        /// <returns></returns>
        public static byte[] DecodeBytes(byte[] sourceBytes, int was = 0)
        {
            // Null input, e.g. from MkIntInStrToByteArray rejecting its string, returns null
            // without touching the crypto classes.
            if (sourceBytes == null)
            {
                return null;
            }
            byte[] key = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08,
                             0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10,
                             0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18};
            byte[] iv = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };


            using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider())
            {

                byte[] targetBytes = new byte[1024];
                int position = 0;

                // Uses the same built-in key and IV as EncodeBytes; with PKCS7 padding, input that
                // was not produced there normally fails in TransformFinalBlock and ends in the
                // catch.
                ICryptoTransform decryptor = des.CreateDecryptor(key, iv);
                int block = decryptor.InputBlockSize;

                int sourceByteSize = sourceBytes.Length;
                try
                {
                    int count = 0;

                    // Full blocks go through TransformBlock and the remainder through
                    // TransformFinalBlock, which checks and removes the padding; the output is
                    // written into the buffer at the same positions as the input.
                    while ((sourceByteSize - position) >= block)
                    {
                        count = decryptor.TransformBlock(sourceBytes,
                                            position, block, targetBytes, position);
                        position = position + count;
                    }

                    decryptor.TransformFinalBlock(sourceBytes, position,
                        sourceByteSize - position).CopyTo(targetBytes, position);
                }
                catch (Exception e)
                {
                    // was == 0 shows the error text to the user, while was == 1 (used by
                    // GetDecodedString) fails silently; both return null.
                    if (was == 0)
                    {
                        MessageBox.Show(Program.daF, "Nicht erwarteter Fehler:" + e.Message);
                    }
                    return null;
                }
                // Moves everything from offset 2 * block down by one block, e.g. with 8-byte
                // blocks byte 16 lands at byte 8, overwriting the second block before the zero
                // tail is trimmed.
                Array.Copy(targetBytes, block * 2,
                       targetBytes, block, targetBytes.Length - (block * 2));

                return TrimArray(targetBytes);
            }
        }
        /// <summary>
        /// Entferne Trailer aus Array mit Nullwerten 0;0;0
        /// </summary>
        /// <param name="targetArray"></param>
        /// <returns></returns>
        private static byte[] TrimArray(byte[] targetArray)
        {
            // Returns the bytes before the first run of two zero bytes: counter counts kept bytes,
            // and on the second zero in a row it is decreased to drop the first zero as well.
            IEnumerator myE = targetArray.GetEnumerator();

            int counter = 0;
            bool lastIsNull = false;

            while (myE.MoveNext())
            {
                // Each byte is boxed by the non-generic enumerator, so the zero test compares its
                // text with "0". For [5, 0, 7, 0, 0, ...] the result is [5, 0, 7]; a single zero
                // followed by a non-zero byte is kept.
                if (myE.Current.ToString().Equals("0"))
                {
                    if (lastIsNull)
                    {
                        counter--;
                        break;
                    }
                    else
                    {
                        lastIsNull = true;
                    }
                }
                else
                {
                    lastIsNull = false;
                }
                counter++;
            }

            // If the array never contains two zeros in a row, counter ends at the full length and
            // the whole array is copied.
            byte[] resultArray = new byte[counter];
            for (int i = 0; i < counter; i++)
            {
                resultArray[i] = targetArray[i];
            }
            return resultArray;
        }
        /// <summary>
        /// Erstellt Bytearray aus int,int,... im String
        /// </summary>
        /// <param name="targetString"></param>
        /// <returns></returns>
        public static byte[] MkIntInStrToByteArray(string targetString)
        {
            // Uses the default ';' separator and mStr true, so a string with fewer than two
            // entries returns null instead of a one-byte array.
            string[] intLines = TeileMultpStrings(targetString);
            if (intLines == null)
            {
                return null;
            }
            byte[] resultArray = new byte[intLines.Length];
            int counter = 0;
            foreach (string s in intLines)
            {
                // Convert.ToByte throws for text outside 0..255 or non-numeric text; empty fields
                // already became "0" in TeileMultpStrings. "12;200;7;" gives [12, 200, 7].
                resultArray[counter] = Convert.ToByte(s);
                counter++;
            }

            return resultArray;
        }
        /// <summary>
        /// Erstellt Int,Int String aus Byte Array
        /// </summary>
        /// <param name="targetArray"></param>
        /// <returns></returns>
        public static string MkBytesInString(byte[] targetArray)
        {
            // Inverse of MkIntInStrToByteArray: every byte is written in decimal followed by ';',
            // so [12, 200] gives "12;200;" with a trailing separator.
            string resultString = "";
            foreach (byte b in targetArray)
            {
                resultString += Convert.ToString(b);
                resultString += ";";
            }

            return resultString;
        }
        /// <summary>
        /// Entschlüsselt mit Schlüssel von Stick
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string CM_Decrypt(byte[] s)
        {

            return null;
        }

        public static string StrDecrypt(string s)
        {
            // Prüfung und Konvertierung
            int i = s.IndexOf(';');

            int oi;
            int numberByte = 0;
            // Counts the ';' separators; the loop stops on an index of 0 as well as on "not
            // found", so a string starting with ';' counts no bytes at all.
            while (i > 0)
            {
                numberByte++;
                oi = i;
                i = s.IndexOf(';', oi + 1);
            }

            byte[] pwd = new byte[numberByte];
            i = s.IndexOf(';');
            oi = 0;
            char cindex;
            for (int ci = 0; ci < numberByte; ci++)
            {

                // Each field between separators is parsed as a decimal number, cast to char and
                // converted to a byte; values above 255 make Convert.ToByte throw
                // OverflowException.
                cindex = (char)int.Parse(s.Substring(oi, i - oi));
                pwd[ci] = Convert.ToByte(cindex);

                oi = i + 1;
                i = s.IndexOf(';', i + 1);
            }
            // The collected bytes are handed to CM_Decrypt, and its result is returned unchanged.
            s = CM_Decrypt(pwd);
            return s;
        }

        /// <summary>
        /// Hash-Wert erstellen  passw string
        /// </summary>
        /// <returns></returns>
        public static byte[] GetSymKeyFromPassw(string pw)
        {
            try
            {
                // The salt comes from Program.salz, so keys derived on machines with a different
                // salt do not match.
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(pw, Program.salz);
                // Changing the hash name or the iteration count below changes every derived key,
                // so files encrypted with the old setting can no longer be decrypted.
                pdb.HashName = "SHA1";			// Kann man ändern
                pdb.IterationCount = 220;		// kann man ändern
                // Sixteen bytes form a two-key Triple DES key, a size that MkSym_De_CryptFile can
                // assign to its 3DES instance.
                return pdb.GetBytes(16);		// Bytes für den Hashwert

            }
            catch (System.Exception e)
            {
                string x = "Fehler bei Passwortverschlüsselung; Err1\n " + e;
                MessageBox.Show(Program.daF, x);
                return null;
            }
        }
        /// <summary>
        /// Verschlüsselt oder entschlüsselt Quell Datei mit Schlüssel key
        /// 3DES: CBC Mode, PKCS#5-Padding verwendet
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        /// <param name="w"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool MkSym_De_CryptFile(string source, string dest, int w, byte[] key)
        {
            string s, logstr = "";
            XProtokoll x = new XProtokoll();
            byte[] iv = new byte[8];
            Stream fin = null, fout;
            CryptoStream encStream = null;

            // The IV is the first 8 bytes of Program.salz; a salt shorter than 8 bytes throws
            // here, outside any try block.
            for (int i = 0; i < 8; i++)
            {
                iv[i] = Program.salz[i];
            }
            try
            {
                // The source is opened for reading with other readers allowed; the destination is
                // created or truncated. If either open fails, no crypto work starts.
                fin = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read);
                fout = new FileStream(dest, FileMode.Create, FileAccess.Write, FileShare.Write);
            }
            catch (Exception e)
            {
                // Only the source can be open at this point, because the destination is the second
                // stream opened.
                if (fin != null) fin.Close();
                s = string.Format("{0}; Dateifehler beim Entschlüsseln; Err2\n{1}", source, e);
                MessageBox.Show(Program.daF, s);
                FileInfo fid1 = new FileInfo(source);
                FileInfo fid2 = new FileInfo(dest);
                // Log entries have the form name;code;directory;lab name;flag; here the code field
                // is 4 and the trailing flag 0 marks the failed open.
                logstr = fid1.Name + ";";
                logstr += "4;";

                logstr = logstr + fid2.DirectoryName + ";";
                logstr = logstr + Program.laborname + ";";
                logstr += "0;";

                x.WriteLog(logstr, true);
                return false;   // Abbruch
            }
            try
            {
                // des.Key accepts only 16- or 24-byte keys; a key of another size throws and is
                // handled by the catch below, which also deletes the destination.
                using (SymmetricAlgorithm des = SymmetricAlgorithm.Create("3DES"))
                {
                    des.Key = key;
                    des.IV = iv;
                    int bytesRead;
                    byte[] buffer = new byte[1024];

                    // w == 1 bedeutet verschlüsseln
                    if (w == 1)
                    {
                        // Encryption reads through a CryptoStream wrapped around the source; the
                        // loop ends when Read returns 0, and the last Write of zero bytes is
                        // harmless.
                        encStream = new CryptoStream(fin, des.CreateEncryptor(),
                                                                    CryptoStreamMode.Read);
                        do
                        {
                            bytesRead = encStream.Read(buffer, 0, 1024);
                            fout.Write(buffer, 0, bytesRead);
                        }
                        while (bytesRead > 0);
                        fout.Flush();
                        // The caller's key array is zeroed after use, so the same array cannot be
                        // passed to a second call; derive the key again instead.
                        Array.Clear(key, 0, key.Length);
                        encStream.Clear();
                        encStream.Close();
                        fout.Close();
                    }
                    else
                    {
                        // Decryption writes through a CryptoStream wrapped around the destination,
                        // feeding it the raw source bytes in 1024-byte chunks.
                        encStream = new CryptoStream(fout, des.CreateDecryptor(),
                                                                    CryptoStreamMode.Write);
                        do
                        {
                            bytesRead = fin.Read(buffer, 0, 1024);
                            encStream.Write(buffer, 0, bytesRead);
                        }
                        while (bytesRead > 0);
                        // FlushFinalBlock processes the last block and checks the padding; a wrong
                        // key usually fails here, which lands in the catch and removes the partial
                        // output.
                        encStream.FlushFinalBlock();
                        // Key and IV arrays are cleared; the IV is a fresh copy of the salt, so
                        // Program.salz itself is left intact.
                        Array.Clear(key, 0, key.Length);
                        Array.Clear(iv, 0, iv.Length);
                        encStream.Clear();
                        encStream.Close();
                        fin.Close();
                    }
                }
                // log Daten schreiben
                FileInfo fi1 = new FileInfo(source);
                FileInfo fi2 = new FileInfo(dest);
                logstr = fi1.Name + ";";
                logstr += "4;";

                logstr = logstr + fi2.DirectoryName + ";";
                logstr = logstr + Program.laborname + ";";
                logstr += "1;";

                x.WriteLog(logstr, true);
                return true;
            }
            catch (System.Exception e)
            {
                // Closing streams that were already closed does nothing; errors during this
                // cleanup, including logging, are swallowed so the method still returns false.
                try
                {
                    fin.Close();
                    fout.Close();

                    FileInfo fi1 = new FileInfo(source);
                    FileInfo fi2 = new FileInfo(dest);
                    logstr = fi1.Name + ";";
                    logstr += "12;";

                    logstr = logstr + fi2.DirectoryName + ";";
                    logstr = logstr + Program.laborname + ";";
                    logstr += "1;";
                    // The failure entry uses code 12, keeps flag 1 and appends the full exception
                    // text as an extra field.
                    logstr = logstr + e + ";";
                    x.WriteLog(logstr, true);

                    // A partially written destination is removed so that no half-processed file is
                    // left behind.
                    if (fi2.Exists)
                    {
                        fi2.Delete();
                    }

                }
                catch
                {}
                return false;
            }
        }


        /// <summary>
        /// Text in PDF lesen
        /// </summary>
        /// <param name="datei">PDF datei</param>
        /// <param name="anzeige"> Messagebox oder nicht anzeigen, wenn Datei nicht da?</param>
        /// <returns>Die relevanten Daten in einem Array</returns>
        public static string[] LiesPDFStrs(string datei, int anzeige)
        {
            // The slots are pre-filled with empty strings, so callers never see null in unset
            // positions except where set on purpose below.
            string[] ergString = new string[20];
            for (int i = 0; i < 20; i++)
            {
                ergString[i] = "";
            }
            FileInfo fid = new FileInfo(datei);

            // The file name minus its last four characters, i.e. without a three-letter extension
            // such as .pdf.
            string fn = (fid.Name).Substring(0, (fid.Name).Length - 4);
            // CheckVersion rejects files with a result of 0 or less; version 2 names are parsed by
            // LiesPDF, and everything else continues here.
            int version = CheckVersion(datei);
            if (version <= 0)
            {
                return null;
            }
            if (version == 2)
            {
                ergString = LiesPDF(fid.FullName);
                return ergString;
            }
            // Splits the name at '-' and requires at least two parts. For "3-x-123-Mueller" the
            // parts are ["3", "x", "123", "Mueller"].
            string[] sHelp = Berechnungen.TeileMultpStrings(fn, '-', true);
            if (sHelp == null)
            {
                // A name without '-' is accepted only when the INI option Optionen/Fremd is TRUE;
                // then slots 0 and 14 are null to mark such a file.
                if (Program.dntini.GetIniValue("Optionen", "Fremd", "FALSE").ToUpper()
                                                                                == "TRUE")
                {
                    ergString[0] = null;
                    ergString[14] = null;
                    return ergString;
                }
                else
                {
                    return null;
                }
            }
            try
            {
                string sectionName = Program.dntini.GetIniValue("Labor" + sHelp[0],
                                                                "Name", "");

                ergString[10] = sectionName;

                // With four parts, slot 0 gets the fourth and slot 13 the third part; with three
                // parts, slot 0 is empty; any other count returns null. Slot 10 holds the name
                // from INI section "Labor" + first part.
                if (sHelp.Length == 4)
                {
                    ergString[0] = sHelp[3];
                    ergString[13] = sHelp[2];
                }
                else if (sHelp.Length == 3)
                {
                    ergString[0] = "";
                    ergString[13] = sHelp[2];
                }
                else
                {
                    return null;
                }
                // Slot 5 takes the date of last access, in the current culture's short date
                // format, and slot 14 the full path passed in.
                ergString[5] = fid.LastAccessTime.ToShortDateString();

                ergString[14] = datei;

                return ergString;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Text in XML lesen
        /// </summary>
        /// <param name="datei">zu bearbeitende Datei</param>
        /// <param name="anzeige">etwas anzeigen?</param>
        /// <param name="w"></param>
        /// <returns>Array mit Labordateipfade</returns>

        public static string[] LiesCryptStrs(string datei, int anzeige, int w = 0)
        {
            string mail = "";
            string pn = "";
            string optI = "";

            string Rnr = "";

            string LabNr = "";

            int version = 0;
            // Unlike LiesPDFStrs, the slots are not pre-filled, so any slot not set below stays
            // null.
            string[] ergString = new string[20];
            int hasRe = 0;
            int opt = 0;

            // Slot 15 is set before any parsing, so even a file that fails to parse returns its
            // upper-cased path.
            ergString[15] = datei.ToUpper();
            try
            {
                // hole Version
                version = CheckVersion(datei);
                // Files rated 0 or below give null; version 2 XML is read by LiesXML and returned
                // directly.
                if (version <= 0)
                {
                    return null;
                }
                if (version == 2)
                {
                    ergString = LiesXML(datei);
                    return ergString;
                }
                using (FileStream fs = new FileStream(datei, FileMode.Open,
                                                            FileAccess.Read, FileShare.Read))
                {
                    // A streaming reader is used so parsing can stop after the first few lines;
                    // the values sit in comments at fixed line numbers.
                    XmlTextReader readerRe = new XmlTextReader(fs);
                    // Without a resolver, DTDs or external entities referenced by the file are not
                    // fetched.
                    readerRe.XmlResolver = null;

                    while (readerRe.Read())
                    {
                        if ((readerRe.NodeType == XmlNodeType.Element) && readerRe.Name ==
                                                            "Rechnung")
                        {
                            hasRe = hasRe | 8;
                            // Rechnungswerte 
                            ergString[5] = readerRe.GetAttribute("Laborlieferdatum");
                            ergString[6] = readerRe.GetAttribute("Laborrechnungsnummer");

                            ergString[7] = readerRe.GetAttribute("Gesamtbetrag_netto");
                            ergString[8] = readerRe.GetAttribute("Mehrwertsteuer_gesamt");
                            ergString[9] = readerRe.GetAttribute("Gesamtbetrag_brutto");
                            ergString[10] = readerRe.GetAttribute("Laborname");

                        }

                        // Comments are identified only by the line they start on, so a reformatted
                        // file that moves them to other lines is not recognised.
                        if (readerRe.NodeType == XmlNodeType.Comment)
                        {
                            // opt records which part was being read, so the catch at the end can
                            // clear just the slot of the part that failed.
                            if (readerRe.LineNumber == 3)
                            {
                                hasRe = hasRe | 1;

                                pn = readerRe.Value;
                                // A "P." prefix means an encoded byte list starting after the
                                // first three characters; it is decoded like a stored lab password
                                // and placed in slot 0.
                                if (pn.Substring(0, 2) == "P.")
                                {
                                    byte[] cBytes = Berechnungen.DecodeBytes(
                                       MkIntInStrToByteArray(pn.Substring(3)));
                                    pn = System.Text.Encoding.ASCII.GetString(cBytes);
                                    pn = pn.Replace("^", "");
                                    pn = pn.Replace("~", "");
                                    opt = 1;
                                    ergString[0] = pn;
                                }
                                else if (pn.Substring(0, 1) == "P")
                                {
                                    // Passwort mit CM-Key entschlüsseln
                                    int ind = pn.LastIndexOf(';');

                                    // Takes the text from index 2 onward, counts its separators,
                                    // and decodes it with StrDecrypt only when the cmStick setting
                                    // is on; otherwise slot 0 receives a fixed notice.
                                    pn = pn.Substring(2, ind - 1);
                                    ind = pn.IndexOf(';');
                                    int oi;
                                    int numberByte = 0;
                                    while (ind > 0)
                                    {
                                        numberByte++;
                                        oi = ind;
                                        ind = pn.IndexOf(';', oi + 1);
                                    }
                                    opt = 1;
                                    if (Properties.Settings.Default.cmStick == true)
                                    {
                                        ergString[0] = StrDecrypt(pn);
                                    }
                                    else
                                    {
                                        ergString[0] = "Nur mit CM-Schluessel";
                                    }
                                }
                            }
                            else if (readerRe.LineNumber == 4)
                            {
                                hasRe = hasRe | 2;
                                mail = readerRe.Value;
                                opt = 2;
                                if (mail.Substring(0, 1) == "K")
                                {
                                    // E-Mail
                                    int i1 = mail.IndexOf(',');
                                    string ss = mail;
                                    // The text between index 2 and the first ',' is read into
                                    // mail; after the last ',' come ';'-separated fields: lab
                                    // number, mode, then options up to the last ';'.
                                    mail = mail.Substring(2, i1 - 2);
                                    int i2 = ss.LastIndexOf(',');
                                    int i3 = ss.LastIndexOf(';');
                                    string OptKasse =
                                           ss.Substring(i1 + 1, i2 - (i1 + 1));
                                    string hsOPtKas = ss.Substring(i2 + 1);
                                    i1 = hsOPtKas.IndexOf(';');
                                    LabNr = hsOPtKas.Substring(0, i1);

                                    hsOPtKas = hsOPtKas.Substring(i1 + 1);
                                    //Optionen
                                    i1 = hsOPtKas.IndexOf(';');
                                    pn = hsOPtKas.Substring(0, i1);
                                    optI = hsOPtKas.Substring(i1 + 1, hsOPtKas.LastIndexOf(';')
                                                                                   - (i1 + 1));
                                    // The options must contain at least two fields; with only one,
                                    // IndexOf gives -1, Substring throws, and the catch clears
                                    // slot 1 because opt is still 2.
                                    i1 = optI.IndexOf(';');

                                    ergString[13] = optI.Substring(0, i1);

                                    // The lab number is recomputed from the text between the last
                                    // ',' and the last ';' and yields the same first field, which
                                    // goes to slot 3.
                                    LabNr = ss.Substring(i2 + 1, i3 - (i2 + 1));
                                    i1 = LabNr.IndexOf(';');
                                    LabNr = LabNr.Substring(0, i1);

                                    ergString[3] = LabNr;

                                    // The mode digit is mapped to a display text in slot 4; any
                                    // value outside 0 to 4 shows "Fehler".
                                    switch (pn)
                                    {
                                        case "0":
                                            ergString[4] = "Keine";
                                            break;
                                        case "1":
                                            ergString[4] = "manuell";
                                            break;
                                        case "2":
                                            ergString[4] = "eMail manuell";
                                            break;
                                        case "3":
                                            ergString[4] = "eMail autom.";
                                            break;
                                        case "4":
                                            ergString[4] = "Direktübertr.";
                                            break;

                                        default:
                                            ergString[4] = "Fehler";
                                            break;
                                    }
                                    ergString[1] = "";
                                    opt = 3;
                                    ergString[2] = "";
                                }
                            }
                            else if (readerRe.LineNumber == 5)
                            {
                                hasRe = hasRe | 4;
                                // Rechnungsnummer
                                Rnr = readerRe.Value;
                                opt = 4;
                                if (Rnr.Substring(0, 1) == "C")
                                {
                                    int i1 = Rnr.IndexOf(',');
                                    string ss = Rnr;
                                    Rnr = Rnr.Substring(2, i1 - 2);
                                    int i2 = ss.LastIndexOf(',');

                                    ss = ss.Substring(i2 + 1, 1);
                                    ergString[16] = Rnr;
                                    ergString[17] = ss;
                                    ergString[16] = "";
                                }
                            }
                        }
                        if ((hasRe == 15) || (hasRe == 11 && readerRe.LineNumber == 6))
                        {
                            fs.Close();
                            if (hasRe != 15)
                            {
                                ergString[16] = ergString[17] = "";
                            }

                            // Slot 15 holds the upper-cased full path and slot 14 the file name
                            // without its last four characters, e.g. C:\IN\A.XML gives A.
                            datei = datei.ToUpper();
                            ergString[15] = datei;

                            datei = datei.Substring(datei.LastIndexOf('\\') + 1);
                            ergString[14] = datei.Substring(0, datei.Length - 4);
                            break;
                        }

                        if (readerRe.LineNumber > 7)
                        {
                            readerRe.Close();
                            fs.Close();
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                //	Werte zurückgeben
                switch (opt)
                {
                    // Only the slot of the part being parsed when the exception occurred is reset;
                    // values read before that remain in the result.
                    case 1:
                        ergString[0] = "";
                        break;
                    case 2:
                        ergString[1] = "";
                        break;
                    case 3:
                        ergString[2] = "";
                        break;
                    case 4:
                        ergString[16] = "";
                        ergString[17] = "1";
                        break;
                }
            }

            // The array is returned even when parsing stopped early, so callers must check the
            // individual slots rather than the array for null.
            return ergString;
        }
        /// <summary>
        ///- get von cmNr; 
        /// </summary>
        /// <param name="cmNr"></param>
        /// <param name="kNr"></param>
        /// <returns></returns>
        public static int GetFromServer(string cmNr, string kNr, int key1 = 0,
                                                bool anzeigen = true)
        {

            // Returns 0 when nothing was fetched or the connection failed, 1 after files were
            // received, 2 after a new key was fetched or the lab code was moved to its backup, and
            // -1 after an unexpected exception.
            XProtokoll xL = new XProtokoll();

            List<string> logs = new List<string>();
            string logstr = "";

            // The current lab code must have at least 16 characters; shorter codes stop the call
            // before any network traffic.
            if (Program.laborCode.Length < 16)
            {
                if (anzeigen)
                {
                    MessageBox.Show(Program.daF, "Es ist kein richtiger Schlüssel"
                                                + " eingegeben worden!");
                }
                return 0;
            }

            // The setting is in minutes and is converted to milliseconds, e.g. 2 gives 120000 for
            // both send and receive timeouts.
            int mTimOut = Properties.Settings.Default.rwTimeOut * 60000;

            CustomTcpClient tcpclnt = new CustomTcpClient();


            string s;
            string result;

            string naDat = "";
            string dfileN = "";
            string pDest = "";


            string s_serverAdress = Properties.Settings.Default.serverAdr;

            try
            {
                if (anzeigen)
                {
                    Program.dlg = new DevExpress.Utils.WaitDialogForm("Moment bitte.",
                            "Verbinde mit Server...");
                }
                // Two connection attempts: the first uses the configured address, and after a
                // failure the second uses a fixed alternative host; a second failure ends the call
                // with 0.
                for (int i = 0; i < 2; i++)
                {
                    try
                    {
                        tcpclnt.ReceiveTimeout = tcpclnt.SendTimeout = mTimOut;


                        //Connect
                        System.Net.IPAddress iPAdr;

                        // The address may be an IP literal or a host name; host names resolve
                        // through DNS and the first returned address is used.
                        if (!System.Net.IPAddress.TryParse(s_serverAdress, out iPAdr))
                        {
                            iPAdr = System.Net.Dns.GetHostEntry(s_serverAdress).AddressList[0];
                        }
                        tcpclnt.Connect(iPAdr,
                                    Properties.Settings.Default.serverPort);
                        break;
                    }
                    catch (System.Exception)
                    {
                        if(i == 0)
                        {
                            s_serverAdress = "fallback.example";
                        }
                        else
                        { 
                            if (anzeigen)
                            {
                                MessageBox.Show("Verbindung zum Server zur Zeit nicht möglich!" +
                                 "\nVersuchen Sie es später vielleicht noch einmal...");
                                    Program.dlg.Close();
                            }
                            return 0;
                        }
                    }
                }
                    

                // Both reader and writer share the network stream; their using blocks dispose it
                // again at the end, which is harmless after the explicit closes.
                System.Net.Sockets.NetworkStream networkStream = tcpclnt.GetStream();

                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(networkStream))
                using (System.IO.BinaryReader br = new System.IO.BinaryReader(networkStream))
                {

                    // BinaryWriter.Write(string) sends a length prefix followed by UTF-8 bytes,
                    // matching BinaryReader.ReadString on the other end; every step below expects
                    // the reply "OK".
                    bw.Write("Hello");

                    result = br.ReadString();

                    if (result == "OK")
                    {
                        // After the greeting, a fixed token is sent together with cmNr and kNr
                        // separated by ';' so the server can identify the lab.
                        s = string.Format("{0};{1};{2}", "HANDSHAKE-TOKEN", cmNr, kNr);
                        bw.Write(s);
                        result = br.ReadString();
                        if (result == "OK")
                        {

                            // key1 == -1 requests a new key instead of files; an empty answer ends
                            // the call with 0.
                            if (key1 == -1)
                            {
                                Program.dlg.Close();
                                Program.dlg = new DevExpress.Utils.WaitDialogForm("Moment bitte.",
                                        "...hole Daten");
                                // Neuer Schlüssel
                                bw.Write("GetNewKey");
                                string s1 = br.ReadString();
                                if (s1 == null || s1 == "")
                                {
                                    br.Close();
                                    networkStream.Close();
                                    tcpclnt.Close();
                                    Program.dlg.Close();
                                    return 0;
                                }
                                // Encoding in String für Konfig.txt
                                s1 = GetEnCodedString(s1 + ";" + kNr);

                                // The new key is appended with ";" and kNr, encoded with
                                // GetEnCodedString and stored only in Program.laborCode; writing
                                // it to the INI file is up to the caller.
                                Program.laborCode = s1;

                                br.Close();
                                networkStream.Close();
                                tcpclnt.Close();

                                if (anzeigen)
                                {
                                    Program.dlg.Close();
                                }
                                return 2;
                            }
                            // neue Dateien fragen

                            bw.Write("GetFiles");

                            // The server first sends the number of waiting files as a 32-bit
                            // integer; zero closes the connection and returns 0.
                            int anzFiles = br.ReadInt32();
                            if (anzFiles > 0)
                            {
                                bw.Write("OK");
                                Program.dlg?.Close();
                                Program.dlg = new DevExpress.Utils.WaitDialogForm("Moment bitte.",
                                        "...hole Daten");

                                // Files are written into the source folder from INI key
                                // Optionen/Quelle; that folder must already exist.
                                pDest = Program.dntini.GetIniValue("Optionen", "Quelle", "");
                                for (int i = 0; i < anzFiles; i++)
                                {

                                    //Dateidaten holen
                                    dfileN = br.ReadString();
                                    // Each file arrives as its name, a 32-bit size and exactly
                                    // that many bytes; it is saved under the received name with
                                    // "S" appended, e.g. a.XML becomes a.XMLS.
                                    int fileSz = br.ReadInt32();

                                    naDat = string.Format("{0}\\{1}", pDest, dfileN + "S");

                                    using (System.IO.FileStream s_fs = new System.IO.FileStream(naDat, System.IO.FileMode.Create,
                                                    System.IO.FileAccess.Write))
                                    using (System.IO.BinaryWriter sbw = new System.IO.BinaryWriter(s_fs))
                                    {
                                        byte[] dDatei = br.ReadBytes(fileSz);

                                        sbw.Write(dDatei);
                                        s_fs.Close();
                                    }
                                    // Every saved file is acknowledged with "OK" before the server
                                    // sends the next one.
                                    bw.Write("OK");
                                    //log Datei schreiben
                                    FileInfo fi1 = new FileInfo(naDat);
                                    CheckVersion(fi1.FullName);

                                    logstr = fi1.Name + ";";
                                    logstr += "2;";
                                    logstr = logstr + pDest + ";";
                                    logstr += string.Format("{0};", Program.laborname);
                                    logstr += "1;";

                                    // Log entries are collected and written only after the
                                    // connection is closed; after an exception the catch writes
                                    // the entries gathered so far plus one failure entry.
                                    logs.Add(logstr);
                                }

                                br.Close();
                                networkStream.Close();
                                tcpclnt.Close();

                                for (int i = 0; i < logs.Count; i++)
                                {
                                    xL.WriteLog(logs[i], true);
                                }
                            }
                            else
                            {
                                br.Close();
                                networkStream.Close();
                                tcpclnt.Close();
                                if (anzeigen)
                                {
                                    Program.dlg.Close();
                                }
                                return 0;
                            }

                        }
                        else
                        {
                            br.Close();
                            networkStream.Close();
                            tcpclnt.Close();
                            if (anzeigen)
                            {
                                Program.dlg.Close();
                            }
                            xL.WriteLog("Kennung nicht akzeptiert;", true);
                            // The reply "-6" raises the INI counter Zaehler of the current lab;
                            // the sixth such refusal (counter above 5) moves the lab code to
                            // BAKCode, clears Code, resets Program.server and returns 2.
                            if (result == "-6")
                            {
                                int cTmp = 0;
                                {
                                    // Backup-Zugangsdaten holen


                                    int.TryParse(Program.dntini.GetIniValue("Labor"
                                           + Program.aktLabor.ToString(), "Zaehler", "0"), out cTmp);
                                    cTmp++;
                                    if (cTmp > 5)
                                    {
                                        Program.dntini.WriteIniValue("Labor" +
                                                Program.aktLabor.ToString(), "BAKCode", Program.laborCode);
                                        Program.dntini.WriteIniValue("Labor" +
                                          Program.aktLabor.ToString(), "Code", "");
                                        Program.server = false;
                                        return 2;
                                    }
                                    else
                                    {
                                        Program.dntini.WriteIniValue("Labor" +
                                                Program.aktLabor.ToString(), "Zaehler", cTmp.ToString());
                                    }


                                }
                            }
                            // A refused login returns 0 in every case except the sixth "-6" reply
                            // handled above.
                            return 0;
                        }

                    }
                    else
                    {
                        br.Close();
                        networkStream.Close();
                        tcpclnt.Close();
                        if (anzeigen)
                        {
                            Program.dlg.Close();
                        }
                        // Reached when the greeting is answered with anything other than "OK".
                        xL.WriteLog("Server hat nicht antwortet nicht;", true);

                        return 0;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, from DNS to file writes, ends here: the socket is closed, the
                // error is shown if wanted, and a log entry with flag 0 names the last target
                // file, if any.
                tcpclnt.Close();
                if (anzeigen)
                {
                    MessageBox.Show(Program.daF, e.ToString(), "Datenübertragungsfehler");
                }
                logstr = naDat + ";";
                logstr += "2;";
                logstr += pDest + ";";
                logstr += string.Format("{0};", Program.laborname);
                logstr += "0;";
                logs.Add(logstr);

                for (int i = 0; i < logs.Count; i++)
                {
                    xL.WriteLog(logs[i], true);
                }
                Program.dlg?.Close();
                return -1;
            }
            // Reached only after files were received and logged.
            Program.dlg.Close();
            return 1;
        }
        /// <summary>
        /// holt Mails 
        /// </summary>
        public static bool GetMails(bool anzeigen = true)
        {
            // Returns true when the mailbox was processed and false on configuration or mail
            // server errors; attachments are saved into the source folder from the INI file.
            bool blTmp = false;
            bool bl = true;
            XProtokoll xP = new XProtokoll();
            string serverPop;
            string userP;
            int pPort;
            int i;
            bool bLSSL;

            string[] lPw = new string[Program.anzLabors];
            
            string[] lIdent = new string[Program.anzLabors];
            string pwTmp;
            DateTime compDate = DateTime.Now;     // default Datum
            DevExpress.Utils.WaitDialogForm dlgTmp = null;
            if (anzeigen)
            {
                dlgTmp = new DevExpress.Utils.
                                        WaitDialogForm("Bitte warten.", "Verbinde mit Server...");
            }
            
            // Labor-Passworte
            for (i = 0; i < Program.anzLabors; i++)
            {
                // Each lab's identify text is read in lower case, and its password is decoded to
                // plain text (w = 1) so attachment names can be matched against it.
                lIdent[i] = Program.dntini.GetIniValue("Labor" + i.ToString(),
                                    "Identify", "Labor eRechnung").ToLower();
                lPw[i] = Program.dntini.GetIniValue("Labor" + i.ToString(),
                                    "Pw", "");
                lPw[i] = DecryptPassw(lPw[i], 1);
            }
            serverPop = Program.dntini.GetIniValue("Pop",
                            "Server", "");

            userP = Program.dntini.GetIniValue("Pop",
                            "User", "");
            int.TryParse(Program.dntini.GetIniValue("Pop",
                           "Port", "0"), out pPort);
            bool.TryParse(Program.dntini.GetIniValue("Pop",
                            "SSL", "False"), out bLSSL);
            pwTmp = Program.dntini.GetIniValue("Pop",
                            "Pw", "");
            // The POP3 password is stored encoded like the lab passwords and decoded the same way.
            pwTmp = DecryptPassw(pwTmp, 1);
            List<MessagePart> attachs = new List<MessagePart>();

            try
            {
                // The INI value Praxis/2 is a number of days (default 365); compDate becomes now
                // minus that many days and marks which mails are old enough to delete without
                // attachments.
                if (double.TryParse(Program.dntini.GetIniValue("Praxis",
                                                                "2", "365"), out double delTage))
                {
                    delTage = delTage * -1;
                    compDate = compDate.AddDays(delTage);
                }

                string daPfad = Program.dntini.GetIniValue("Optionen",
                                            "Quelle", "");
                string zaPfad = Program.dntini.GetIniValue("Optionen",
                                            "Ziel", "");
                // Both folders must be longer than one character; otherwise nothing is fetched.
                if (daPfad.Length <= 1 || zaPfad.Length <= 1)
                {
                    if (anzeigen)
                    {
                        MessageBox.Show("Die Quell oder ZielPfade sind nicht korrekt!\n" +
                                    " Geben Sie sie unter Eigenschaften ein.");
                        dlgTmp.Close();
                    }
                    return false;
                }
                // A trailing backslash is removed because file paths below are built as folder +
                // "\" + name.
                if (daPfad.LastIndexOf('\\') == daPfad.Length - 1)
                {
                    daPfad = daPfad.Substring(0, daPfad.LastIndexOf('\\'));
                }
                int iPw = 0;
                // Server, user, port and SSL flag come from INI section Pop; a port that fails to
                // parse is 0.
                MailServer oMailServer = new MailServer(serverPop, userP, pwTmp,
                                    ServerProtocol.Pop3);
                oMailServer.SSLConnection = bLSSL;
                oMailServer.Port = pPort;
                MailClient oClient = new MailClient("EAGETMAIL-LICENSE-KEY");
                oClient.Connect(oMailServer);

                // All message infos are fetched up front, so the loop index is the position of the
                // message on the server.
                EAGetMail.MailInfo[] infos = oClient.GetMailInfos();
                int count = infos.Length;
                // Mails im Mailserver und...
                for (i = 0; i < count; i++)
                {
                    bool bDel = false;
                    bool bXML = false;
                    bool bPDF = false;
                    bool conV = false;
                    // DoEvents processes pending window messages so the UI stays responsive while
                    // each mail is downloaded.
                    System.Windows.Forms.Application.DoEvents();
                    try
                    {
                        if (anzeigen)
                        {
                            dlgTmp.Close();
                            dlgTmp = new DevExpress.Utils.
                                WaitDialogForm("Bitte warten.", "lese Mail Nr. " + (i + 1) +
                                                                " von " + count + " Mails");
                        }
                    }
                    catch
                    {
                        // If the progress dialog cannot be replaced, the message is skipped; the
                        // warning appears only when PMLayout/MailTimeErrMeldung is true.
                        if (bool.TryParse(Program.dntini.
                                   GetIniValue("PMLayout", "MailTimeErrMeldung",
                                               "False"), out blTmp) && blTmp)
                        {
                            if (anzeigen)
                            {
                                MessageBox.Show("Fehlerhafte Mail!\n\n" +
                                    "Eventuell löschen Sie " +
                                         "die Mail Nr. " + i + "\n" +
                                         ", damit dieser Fehler nicht immer wieder auftritt");
                            }
                        }
                        continue;
                    }

                    EAGetMail.MailInfo info = infos[i];

                    EAGetMail.Mail oMail = oClient.GetMail(info);
                    // Only mails whose subject contains one of the two invoice phrases are
                    // searched for attachments.
                    if (oMail.Subject.IndexOf("Labor eRechnung") >= 0 ||
                                            oMail.Subject.IndexOf("PDF eRechnung") >= 0)
                    {

                        EAGetMail.Attachment[] atts = oMail.Attachments;
                        bool.TryParse(Program.dntini.GetIniValue("Optionen",
                                            "DEL", "False"), out bDel);
                        bDel = true;
                        // Attachments
                        foreach (EAGetMail.Attachment att in atts)
                        {
                            // Attachments with "DTO" and ".PDF" in their upper-cased name are
                            // saved under their original name into the source folder.
                            if (att.Name.ToUpper().IndexOf("DTO") >= 0 &&
                                    att.Name.ToUpper().Contains(".PDF"))
                            {

                                string bn = daPfad + "\\" + Path.GetFileName(att.Name);
                                att.SaveAs(bn, true);

                                DateiAuswahl dA = new DateiAuswahl();
                                bPDF = true;
                            }
                            else
                            {
                                try
                                {
                                    FileInfo fa = new FileInfo(daPfad + "\\" + Path.GetFileName(att.Name));

                                    // Anhängeliste abarbeiten
                                    string af = Path.GetFileName(att.Name);

                                    // Other PDF names carry ';'-separated fields: the first is the
                                    // invoice name and the rest form an encoded lab password.
                                    if (af.Substring(af.Length - 4).ToUpper() == ".PDF")
                                    {
                                        //  Datei ist PDF

                                        if (af.Length > 5)
                                        {
                                            af = af.Substring(0, af.Length - 4);
                                        }
                                        // Example: "R12;12;34;56.pdf" gives "R12;12;34;56", split
                                        // into ["R12", "12", "34", "56"], with "12;34;56;" left
                                        // for the password.
                                        string[] ps = Berechnungen.TeileMultpStrings(af);

                                        pwTmp = "";

                                        if (ps != null)
                                        {
                                            // The fields after the first are rejoined with ';' and
                                            // decoded, so they can be compared with the plain-text
                                            // lab passwords read at the start.
                                            for (int j = 1; j < ps.Length; j++)
                                            {
                                                pwTmp = pwTmp + ps[j] + ";";
                                            }
                                            pwTmp = DecryptPassw(pwTmp, 1);

                                            // The index of the first lab whose password matches
                                            // becomes the name prefix; iPw starts at 0 for the
                                            // call.
                                            for (int j = 0; j < lPw.Length; j++)
                                            {
                                                if (lPw[j] == pwTmp)
                                                {
                                                    iPw = j;
                                                    break;
                                                }
                                            }
                                            // The saved name becomes "<lab index>-<invoice
                                            // name>.PDF", e.g. "2-R12.PDF" when lab 2 matched.
                                            af = ps[0] + ".PDF";
                                            af = iPw.ToString() + "-" + af;
                                        }
                                    }


                                    string fE;

                                    if (conV)
                                    {
                                        fE = ".XML";

                                        fa = new FileInfo(zaPfad + "\\" + Path.GetFileName(att.Name));

                                        Program.dntini.WriteIniValue("Optionen", "en-decrypt", "2302");
                                    }
                                    else
                                    {
                                        // Non-PDF attachments are accepted only with the extension
                                        // .XMLS and are saved under their own name in the source
                                        // folder.
                                        fE = ".XMLS";

                                        if (af.ToUpper().Contains(".PDF") == false)
                                        {
                                            fa = new FileInfo(daPfad + "\\" + af);
                                        }
                                    }

                                    // Attachments with any other extension are skipped without a
                                    // message.
                                    if (fa.Extension.ToUpper() == fE || fa.Extension.ToUpper() == ".PDF")
                                    {
                                        // PDF
                                        if (anzeigen)
                                        {
                                            dlgTmp.Close();
                                            dlgTmp = new DevExpress.Utils.
                                                WaitDialogForm("Bitte warten.", "Datei:" + af);
                                        }
                                        // PDF files are saved under the renamed af in the folder
                                        // of the original path; SaveAs overwrites an existing
                                        // file.
                                        if (fa.Extension.ToUpper() == ".PDF")
                                        {
                                            fa = new FileInfo(fa.DirectoryName + "\\" + af);
                                        }
                                        att.SaveAs(fa.FullName, true);

                                        if (fa.Extension.ToUpper() == ".PDF")
                                        {
                                            bPDF = true;
                                            bXML = false;
                                        }
                                        else
                                        {
                                            bXML = true;
                                            bPDF = false;
                                        }
                                    }
                                }
                                catch (Exception exc)
                                {
                                    if (anzeigen)
                                    {
                                        MessageBox.Show(
                                            "Fehler beim Speichern der Datei. " +
                                              "Exception message: " + exc.Message);
                                    }
                                }
                            }
                        }
                        conV = false;
                    }

                    if (bDel)
                    {
                        // Mail ohne PDF oder XML nur löschen,
                        // wenn sie älter als die eingestellten Tage ist
                        if (bXML == false && bPDF == false && oMail.SentDate >= compDate)
                        {
                            // Mails whose subject matched but that gave no saved PDF or XMLS are
                            // kept until their sent date is older than compDate.
                            bDel = false;
                        }
                        if (bDel)
                        {
                            try
                            {
                                // The mail is deleted on the server; a failed delete only shows a
                                // message and processing continues with the next mail.
                                oClient.Delete(info);
                                bDel = false; bXML = false; bPDF = false;
                            }
                            catch (Exception)
                            {
                                if (anzeigen)
                                {
                                    MessageBox.Show(" Mail konnte nicht gelöscht werden\n" +
                                    " Bitte überprüfen Sie.");
                                }
                                bDel = false; bXML = false; bPDF = false;
                            }
                        }
                    } // bDel
                }
                oClient.Quit();
                bl = true;
            }
            catch (OpenPop.Pop3.Exceptions.InvalidLoginException)
            {
                if (anzeigen)
                {
                    MessageBox.Show("Der Server akzepiert nicht Ihre Anmeldedaten",
                                        "POP3 Server Authentication");
                }
                bl = false;
            }
            catch (OpenPop.Pop3.Exceptions.PopServerNotFoundException)
            {
                if (anzeigen)
                {
                    MessageBox.Show("Ihr Server wurde nicht gefunden", "POP3 Abruf");
                }
                bl = false;
            }
            catch (OpenPop.Pop3.Exceptions.PopServerLockedException)
            {
                if (anzeigen)
                {
                    MessageBox.Show("Die Mailbox ist gesperrt. Sie ist evtl. schon" +
                                       " verbunden?", "POP3 Account Locked");
                }
                bl = false;
            }
            catch (OpenPop.Pop3.Exceptions.LoginDelayException)
            {
                if (anzeigen)
                {
                    MessageBox.Show("Login ist nicht erlaubt. Server erzwingt eine" +
                           " Wartezeit. Haben Sie sich mit dem Server vorher schon verbunden?",
                                                "POP3 Account Login Delay");
                }
                bl = false;
            }
            catch (System.IO.InvalidDataException)
            {
                bl = false;
            }
            catch (System.Exception err)
            {
                // The message index shown is the loop counter at the time of the error.
                if ((err.Message ?? "").StartsWith("Could not parse date"))
                {
                    if (anzeigen)
                    {
                        MessageBox.Show("Fehler beim Lesen der Email!\n" +
                        "Löschen Sie die defekte Mail Nr. " + i + "\nund versuchen sie es anschliessend noch einmal");
                    }
                    bl = false;
                }
                else
                {
                    if (anzeigen)
                    {
                        MessageBox.Show("Beim Abruf von Emails ist ein Fehler aufgetreten \n " +
                     err.Message, "POP3 Abruf");
                    }
                    bl = false;
                }
            }          
 
            // The progress dialog exists only in display mode, so it is closed only then.
            if (anzeigen)
            {
                dlgTmp.Close();
                dlgTmp.Dispose();
            }
            return bl;
        }
        /// <summary>
        /// MakeHash Admin-Passw-Pruefung
        /// </summary>
        /// <param name="s">Passwortstring </param>
        public static bool IsAdmin(string s)
        {
            // Compares the hash of the whole string with a fixed constant; String.GetHashCode
            // depends on the runtime (on .NET Core it varies per process), so the result depends
            // on where the program runs.
            if (s.GetHashCode() == 1440733208)		// Hash für CMLaborMeldung
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// en-de-crypt Admin-Passwort als Hashbasis
        /// </summary>
        /// <param name="cr">Adminpasswortstring</param>
        /// <param name="w">siehe Code</param>
        /// <returns>geht auf Angaben von w zurück</returns>
        public static string DecryptPassw(string cr, int w = 0)
        {
            // Passwort entschlüsseln
            try
            {
                // The input is a stored "n;n;n;" byte list; it is decoded, read as ASCII, and
                // stripped of the padding characters '^' and '~'.
                string crypt = cr;
                if (crypt.Length > 0)
                {
                    string s;
                    byte[] cBytes = Berechnungen.DecodeBytes(MkIntInStrToByteArray(crypt));
                    s = System.Text.Encoding.ASCII.GetString(cBytes);
                    s = s.Replace("^", "");			// gibt string zurück
                    s = s.Replace("~", "");
                    // w == 1 returns the plain text; any other w only reveals whether a password
                    // exists, returning "" for none and a fixed row of ten zeros otherwise.
                    if (w == 1)
                    {
                        return s;
                    }
                    else
                    {
                        if (s == "")
                        {
                            return "";
                        }
                        else
                        {
                            return "0000000000";
                        }
                    }
                }
                else
                {
                    // An empty input returns "" without decoding.
                    return "";
                }
            }
            catch
            {
                // "^" can never come from a successful decode, because every '^' is stripped
                // there, so callers can recognise it as the error marker.
                return "^";
            }
        }
        /// <summary>
        /// liest aus und verschlüsselt string in Hashketten-ähnlichen string (z.B. -Code)
        /// </summary>
        /// <param name="zugCode">Codestring unverschlüsselt</param>
        /// <returns>Codiert als Hashkette</returns>
        public static string GetEnCodedString(string zugCode)
        {
            try
            {
                // The text is padded with '^' to at least 8 characters so that at least one full
                // cipher block is encrypted; the readers strip '^' again.
                string zCode = zugCode;
                while (zCode.Length < 8)
                {
                    zCode = zCode + "^";
                }
                string s;

                // Text is converted with ASCII, so characters outside ASCII are replaced by '?'
                // before encryption.
                byte[] dCode = Berechnungen.EncodeBytes(
                                    System.Text.Encoding.ASCII.GetBytes(zCode));
                // If fewer than 16 bytes come back, one more '^' is appended and the text is
                // encoded once more.
                if (dCode.Length < 16)
                {
                    zCode = zCode + "^";
                    dCode = Berechnungen.EncodeBytes(
                                            System.Text.Encoding.ASCII.GetBytes(zCode));
                }
                // The bytes become "n;n;n;" and then "n-n-n" with the trailing '-' removed, e.g.
                // [12, 200, 7] gives "12-200-7".
                s = Berechnungen.MkBytesInString(dCode);

                s = s.Replace(';', '-');
                if (s.LastIndexOf('-') == s.Length - 1)
                {
                    s = s.Substring(0, s.LastIndexOf('-'));
                }
                return s;
            }
            catch
            {
                return null;
            }

        }
        /// <summary>
        /// Dekodiert Hashkette zu string
        /// </summary>
        /// <param name="zugCode">Hashkette</param>
        /// <returns>codierter Codestring</returns>
        public static string GetDecodedString(string zugCode)
        {
            string zCode = zugCode;

            try
            {
                // A trailing '-' is appended when missing (also when there is no '-' at all), so
                // that after the replace the list ends with ';' as MkIntInStrToByteArray expects.
                if (zCode.LastIndexOf('-') < zCode.Length - 1)
                {
                    zCode = zCode + "-";
                }
                zCode = zCode.Replace('-', ';');

                // was = 1 keeps DecodeBytes silent; a failed decode returns null, GetString then
                // throws, and the catch returns null.
                byte[] cBytes = Berechnungen.DecodeBytes(
                                                    MkIntInStrToByteArray(zCode), 1);

                zCode = System.Text.Encoding.ASCII.GetString(cBytes);
                // Only '^' is stripped here, matching the padding added in GetEnCodedString.
                zCode = zCode.Replace("^", "");
            }
            catch
            {
                return null;
            }

            return zCode;
        }


        //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// prüft ob zum Passwort ein passendes vorhanden ist
        /// und gibt das richtig zurück
        /// </summary>
        /// <param name="message">GetMail-Message wird geprüft</param>
        /// <param name="passwort">Passwort</param>
        /// <returns></returns>
        private static bool CheckLicense(OpenPop.Mime.Message message, string passwort)
        {
            // mStr false allows a single code, and a null password returns false. Each entry is
            // compared as a number with hash values taken from the message headers.
            string[] test = Berechnungen.TeileMultpStrings(passwort, ';',
                                                                false);
            if (test == null)
            {
                return false;
            }
            int[] ai = new int[3];
            int ti;
            int count = 3;

            // When INI value Praxis/1 is not "0", only the hash of the first recipient is
            // compared, and the first list entry is replaced by that INI value; without any
            // recipient the check fails.
            if (Program.dntini.GetIniValue("Praxis", "1", "0") != "0")
            {
                count = 1;
                if (message.Headers.To.Count == 0)
                {
                    return false;
                }

                // Each hash is taken over a fixed prefix plus the header text in lower case, so
                // the header comparison ignores upper and lower case.
                int d = ("bo$1" + message.Headers.To[0]).ToLower().GetHashCode();

                if (!int.TryParse(d.ToString(), out ai[0]))
                {
                    ai[0] = 0;
                }
                test[0] = Program.dntini.GetIniValue("Praxis", "1", "0");
            }
            else
            {
                // Otherwise the subject, the sender address and the sender display name give three
                // hashes, and all three are compared.
                int d1 = ("bo$1" + message.Headers.Subject).ToLower().GetHashCode();

                if (!int.TryParse(d1.ToString(), out ai[0]))
                {
                    ai[0] = 0;
                }
            }

            int d2 = ("bo$1" + message.Headers.From.Address).ToLower().GetHashCode();

            if (!int.TryParse(d2.ToString(), out ai[1]))
            {
                ai[1] = 0;
            }
            int d3 = ("bo$1" + message.Headers.From.DisplayName).ToLower().GetHashCode();

            if (!int.TryParse(d3.ToString(), out ai[2]))
            {
                ai[2] = 0;
            }
            int anz = 0;
            // Entries that are not integers are skipped; the first matching hash decides on the
            // first attachment alone.
            foreach (string s in test)
            {
                if (int.TryParse(s, out ti))
                {
                    for (int i = 0; i < count; i++)
                    {

                        if (ai[i] == ti)
                        {
                            List<MessagePart> attachments = message.FindAllAttachments();
                            if (attachments.Count == 0)
                            {
                                return false;
                            }

                            // The extension is everything from the first '.', so "rechnung.xml"
                            // passes while "a.b.xml" gives ".B.XML" and fails.
                            string f = attachments[0].FileName.ToUpper();
                            anz = f.IndexOf(".");
                            if (anz > 0)
                            {
                                if (f.Substring(anz) == ".XML")
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Parst Integer
        /// </summary>
        /// <param name="s">572.3</param>
        /// <param name="b">
        /// 0 Vorkommastellen, kann sein, auch Punkt.Fehler == 0
        /// 1 Vorkommastellen, kann sein, kein Punkt.Fehler == -99999
        /// </param>
        /// <returns>572</returns>
        public static int IntParse(string s, int b = 0)
        {
            // The failure value is 0 for b == 0 and -99999 for b == 1, and it is also returned for
            // null or empty input.
            int erg = 0;

            if (b == 1)                     // Fehlerausgang -99999
            {
                erg = -99999;
            }
            if (String.IsNullOrEmpty(s))    // Fehlerausgang 0 oder -99999
            {
                return erg;
            }

            // Dots at either end are removed first, so ".5" parses as 5 in both modes.
            s = s.Trim(new char[] { '.' });
            // With b == 0 everything from the first '.' on is dropped, so "572.3" gives 572; with
            // b == 1 the same string fails and gives -99999.
            if (b == 0) s = s.Split('.')[0];   // Vorkommastellen

            // int.TryParse uses the current culture and accepts a leading sign and surrounding
            // white space.
            if (int.TryParse(s, out int wert))
            {
                return wert;
            }
            return erg;
        }
        /// <summary>
        /// ergänzt Version 2-Format Felder
        /// </summary>
        /// <param name="s"></param>
        /// <param name="datei"></param>
        /// <param name="xml"></param>
        /// <returns></returns>
        private static string[] ConvertToVersand(string[] s, string datei, bool xml)
        {

            // Expects an array of at least 16 slots and builds a fresh array of the same size in
            // which every slot not copied below is empty.
            if (s == null)
            {
                return null;
            }
            // The input array is modified as well: its slot 15 is first cut down to the file name
            // and then replaced by the full path.
            s[15] = s[15].Substring(s[15].LastIndexOf('\\') + 1);
            string[] ergString = new string[s.Length];
            for (int i = 0; i < s.Length; i++)
            {
                ergString[i] = "";
            }

            // Only slots 0, 5 to 10 and 13 are copied from the parsed data; slot 14 gets the full
            // path passed in.
            ergString[10] = s[10];
            ergString[0] = s[0];
            ergString[6] = s[6];
            ergString[13] = s[13];
            s[15] = datei;
            ergString[14] = s[15];
            ergString[7] = s[7];
            ergString[8] = s[8];
            ergString[9] = s[9];
            ergString[5] = s[5];
            // For PDF input, slot 15 receives slot 2 of the parsed data, and a path split at ';'
            // into more than two parts puts its third part into slot 13.
            if (!xml)
            {
                ergString[15] = s[2];
                string[] tmp = s[15].Split(new char[] { ';' });

                if (tmp.Length > 2)
                {
                    ergString[13] = tmp[2];

                }
            }

            return ergString;
        }
        /// <summary>
        /// Lese XML-File ein
        /// </summary>
        /// <param name="datei"></param>
        /// <returns></returns>
        private static string[] LiesXML(string datei)
        {
            string[] teilen = datei.Split(new char[] { ':' });
            string[] ergString = new string[20];
            int number = 1;
            for (int i = 0; i < ergString.Length; i++)
            {
                ergString[i] = string.Empty;
            }

            // Slot 11 starts at "0" and is not changed below.
            ergString[11] = "0";

            XmlDocument document = new XmlDocument();
            try
            {
                // Any load or parse error returns null.
                document.Load(datei);
            }
            catch (System.Exception)
            {
                return null;
            }


            // Rechnungsquelle
            XmlNode rechquel = document.SelectSingleNode(
                                               "//Rechnung");

            // A missing Rechnung element or attribute throws a NullReferenceException that is not
            // caught here and reaches the caller.
            ergString[5] = rechquel.Attributes["Laborlieferdatum"].Value;

            ergString[6] = rechquel.Attributes["Laborrechnungsnummer"].Value;
            ergString[7] = rechquel.Attributes["Gesamtbetrag_netto"].Value;
            ergString[8] = rechquel.Attributes["Mehrwertsteuer_gesamt"].Value;
            ergString[9] = rechquel.Attributes["Gesamtbetrag_brutto"].Value;
            ergString[10] = rechquel.Attributes["Laborname"].Value;
            ergString[14] = rechquel.Attributes["Auftragsnummer"].Value;


            // Laborinfo
            XmlNodeList nl = document.SelectNodes("//comment()");
            // The first comment carries the lab number and the encrypted lab data; every later
            // comment carries encrypted invoice data.
            int ind;
            string[] hString=null;
            // Comment-Bereich auslesen
            foreach (XmlNode o1 in nl)
            {
                //Annahme: gleiches Passwort beim Label für alle Rechnungen

                string s = o1.Value;
                ind = s.IndexOf(":");

                // Slot 3 takes the text between index 1 and the first ':'; a first comment without
                // ':' makes Substring throw.
                if (number == 1)
                {
                    ergString[3] = s.Substring(1, ind - 1);
                    ergString[16] = "";

                    string s1 = s.Substring(ind + 1);

                    // The rest after ':' is decrypted with AES; the result is split at ';' and
                    // slot 2 keeps its first field.
                    ergString[2] = Decrypt(s1, Ptext());
                    
                    hString = ergString[2].Split(new char[] { ';' });
                    ergString[2] = hString[0];
                    
                    // With three fields or fewer, the first field must contain '@' and '.'; a
                    // failed decrypt gives "", which fails this test and returns null after the
                    // message.
                    if (hString.Length <= 3)
                    {
                        if(ergString[2].IndexOf("@") < 0 || ergString[2].
                          IndexOf(".") < 0)
                        {
                            MessageBox.Show("Keine EmailAdresse beim Kunden für XML hinterlegt");
                            
                            return null;
                        }
                    }
                    // Exactly three fields put the second into slot 1 and clear slot 4.
                    if (hString.Length == 3)
                    {
                        ergString[1] = hString[1];
                        ergString[4] = "";
                    }
                    number++;
                }
                else
                {
                    // Every later comment overwrites slot 0 with its decrypted text, so the last
                    // such comment wins.
                    ergString[0] = Decrypt(s.Substring(2), Ptext());
                    hString = ergString[0].Split(new char[] { ';' });
                    // Four fields are spread out, e.g. "L1;Pat;x;Opt" gives slot 19 "L1", slot 0
                    // "Pat" and slot 13 "Opt".
                    if (hString != null && hString.Length == 4)
                    {
                        ergString[0] = hString[1];

                        ergString[18] = "";
                        ergString[17] = "";
                        ergString[13] = hString[3];
                        ergString[19] = hString[0];
                    }
                }
            }
    
            FileInfo fInfo = new FileInfo(datei);

            // Slot 15 gets the file name and slot 12 the creation time in the current culture's
            // format.
            ergString[15] = fInfo.Name;
            ergString[12] = fInfo.CreationTime.ToString();
            ergString[17] = "";

            // xml = true keeps the slots for XML input, so slot 15 does not receive slot 2.
            return ConvertToVersand(ergString, datei, true);
        }
        /// <summary>
        /// Gesucht aus PDF-Text
        /// </summary>
        /// <param name="inputPDF"></param>
        /// <param name="suchPhrase"></param>
        /// <param name="passw"></param>
        /// <returns></returns>
        public static string[] PDFInfo(string inputPDF, string[] suchPhrase, string passw)
        {
            // The result has one entry per search phrase, in the same order.
            string[] outStr = new string[suchPhrase.Length];
            // Each password character becomes one byte; an empty password gives an empty array,
            // i.e. no user password, and characters above 255 throw before the try block.
            byte[] userPwd = Berechnungen.MkStringInBytes(passw);
            try
            {
                if (File.Exists(inputPDF) == false)
                {
                    return null;
                }
                using (iTextSharp.text.pdf.PdfReader rd =
                   new iTextSharp.text.pdf.PdfReader(inputPDF, userPwd))
                {
                    // Only the text of page 1 is extracted, so the markers must appear on the
                    // first page.
                    string pageText = iTextSharp.text.pdf.parser.PdfTextExtractor.
                                                       GetTextFromPage(rd, 1);
                    int i = 0;
                    foreach (string s in suchPhrase)
                    {
                        // A phrase that is not found, or that lacks the closing '·', gives an
                        // empty string in its slot.
                        outStr[i] = ExtractSuchtext(pageText, s);
                        i++;
                    }
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message);
                return null;
            }
            return outStr;
        }

        private static string[] LiesPDF(string datei, bool mBl = false)
        {
            // The name keeps its extension, so the last '-' field includes ".pdf". A leading "0-"
            // is removed; the value computed in the first line is always replaced.
            string[] ergString = new string[20];
            bool monBeleg = false;

            FileInfo fi = new FileInfo(datei);
            string fn = fi.Name.Substring(0, fi.Name.Length - 4);
            if (fn.Substring(0, 2) == "0-")
            {
                fn = fi.Name.Substring(2);
            }
            else
            {
                fn = fi.Name;
            }
            // Splits the name at '-'; a normal invoice needs at least nine parts, because sHelp[8]
            // is read below, otherwise IndexOutOfRangeException propagates to the caller.
            string[] sHelp = Berechnungen.TeileMultpStrings(fn, '-', true);

            for (int i = 0; i < ergString.Length; i++)
            {
                ergString[i] = string.Empty;
            }

            if (sHelp == null)
            {
                return null;
            }
            // The third part decides between a monthly receipt ("MonBeleg") or gold statement
            // ("Goldabrechnung") and a normal invoice, which changes which name parts go into
            // which slots.
            if (sHelp[2] == "MonBeleg" || sHelp[2] == "Goldabrechnung")
            {
                monBeleg = true;
            }
            if (monBeleg)
            {
                ergString[3]=sHelp[1];
            }
            else
            {
                ergString[3] = sHelp[2];
                ergString[13] = sHelp[3];
            }

            ergString[16] = "0";
            ergString[17] = "";

            // Both markers are searched in the page text; the text after each, up to '·', is a
            // ';'-separated field list.
            string[] suchStr = { "■eP:", "■eK:" };

            string[] pdfInfo;
            if ((pdfInfo = PDFInfo(datei, suchStr, "")) == null)
            {
                return null;
            }
            // Field 0 of the first marker gives slot 0; fields 1 and 2 of the second give the
            // lab's email (slot 2) and slots 1 and 10.
            string[] tmp1 = pdfInfo[0].Split(new char[] { ';' });
            string[] tmp2 = pdfInfo[1].Split(new char[] { ';' });
            ergString[0] = tmp1[0];
            if (tmp2.Length == 3)
            {
                ergString[10] = tmp2[2];    // Laborname
            }
            // Monthly and gold statements get fixed labels in slot 0 and the type codes "5" or "6"
            // in slot 11.
            if (monBeleg)
            {
                bool goldLb = false;

                if (sHelp[2] == "Goldabrechnung")
                {
                    ergString[0] = "Goldabrechnung";
                    goldLb = true;
                    ergString[11] = "6"; 
                }
                else
                {
                    ergString[0] = "MonatsBeleg";
                    ergString[11] = "5";
                }
                if(goldLb == true)
                {
                    ergString[4] = sHelp[3];
                    ergString[18] = "Gold.";

                    ergString[19] = sHelp[4];
                }
                else
                { 
                    ergString[4] = sHelp[4];
                    ergString[19] = sHelp[5];
                    ergString[18] = sHelp[4];
                }

            }
            else
            {
                // Normal invoices take slot 11 from the second name part and slot 19 from the
                // eleventh, if present.
                ergString[0] = tmp1[0];
                ergString[4] = sHelp[8];        // Rechnungsnummer; somit wird in Empfangen
                                                // auch fn gesetzt
                if (tmp2.Length > 2)
                {
                    ergString[10] = tmp2[2];                    // Laborname
                }
                ergString[11] = sHelp[1];

                if (sHelp.Length > 10)
                {
                    ergString[19] = sHelp[10];
                }
            }
            // A second marker text without ';' leaves slots 1 and 2 empty.
            ergString[2] = tmp2.Length > 1 ? tmp2[1] : "";  // Email vom Labor
            ergString[1] = tmp2.Length > 2 ? tmp2[2] : "";  // PrivatKasse
            ergString[12] = fi.CreationTime.ToString();
            ergString[5] = fi.CreationTime.ToShortDateString();
            ergString[15] = fi.Name;
            // Slot 4 is cleared again, and the amounts in slots 7 to 9 are set to "0" because the
            // PDF name and text carry no amounts.
            ergString[4] = "";
            ergString[12] = fi.CreationTime.ToString();
            ergString[7] = "0";
            ergString[8] = "0";
            ergString[9] = "0";
            
            // ConvertToVersand keeps only slots 0, 5 to 10 and 13, adds the full path in slot 14
            // and moves the email from slot 2 to slot 15.
            return ConvertToVersand(ergString, datei, false);
        }
        /// <summary>
        /// prüft die Korrektheit der XML-Datei
        /// Nameschema = cmNummer-Lbordaten.XML
        /// V2 in: 1 = normale XLM - 
        /// V2 in: 2 = XML(UYD) - 
        /// </summary>
        /// <param name="datei"></param>
        /// <returns></returns>
        public static int CheckVersion(string datei)
        {
            // Returns 1 or 2 for the two recognised formats and -1 for an unknown or unreadable
            // file.
            bool xml = false;
            // Only the first three characters after the last '.' are compared, so .XMLS counts as
            // XML too. Fewer than three characters after the dot make Substring throw outside any
            // try block.
            if (datei.Substring(datei.LastIndexOf('.') + 1, 3).ToUpper() == "XML")
            {
                xml = true;
            }
            if (xml)
            {
                // kann entweder XML d.h. UYD oder die V2 zukünftige XML sein
                XmlDocument document = new XmlDocument();
                try
                {
                    // The whole document is loaded, and its comments are checked in document
                    // order; the first comment that decides wins.
                    document.Load(datei);

                    // Comment-Lesen
                    XmlNodeList nl = document.SelectNodes("//comment()");

                    // Comment-Bereich auslesen
                    foreach (XmlNode node in nl)
                    {
                        // normale XML
                        if (node.Value.IndexOf("XML-Rechnungsdatei aus LordaBex") >= 0)
                        {
                            // A comment containing the fixed marker text marks the normal XML
                            // format.
                            return 1;
                        }
                        // UYD XML
                        int i = node.Value.IndexOf("K");
                        int ii = node.Value.IndexOf(":");
                        
                        // Any comment with a ':' after index 0 gives 2, also when no 'K' is
                        // present (IndexOf -1); a comment without ':' decides nothing.
                        if (i < ii && ii >= i + 1)
                        {
                            return 2;
                        }
                    }
                    return -1;
                }
                catch
                {
                    return -1;
                }
            }
            else
            {
                // .pdf als Endung -- 

                try
                {
                    // For non-XML names, only the file name is split at '-'.
                    string s = datei.Substring(datei.LastIndexOf('\\') + 1);
                    string[] sArr = s.Split(new char[] { '-' });
                    if (sArr.Length > 2)
                    {
                        // More than two parts with "DTO" in the first give 2, e.g. "DTO-1-x.pdf".
                        if (sArr[0].IndexOf("DTO") >= 0)
                        {
                            return 2;
                        }

                        sArr = s.Split(new char[] { '-' });

                        if (sArr.Length < 2)
                        {
                            return -1;
                        }
                        return 1;
                    }
                    // Two or more parts give 1, e.g. "3-abc.pdf"; a name without '-', such as
                    // "abc.pdf", gives -1.
                    sArr = s.Split(new char[] { '-' });

                    if (sArr.Length < 2)
                    {
                        return -1;
                    }
                    return 1;
                }
                catch
                {
                    return -1;
                }
            }
        }
        /// <summary>
        /// liest die Labor-Emailadresse aus der XML aus und ersetzt die in Email-Form
        /// </summary>
        public static string Decrypt(string encryptedText, string passw)
        {
            byte[] bytes;

            // Aes.Create defaults to CBC mode with PKCS7 padding.
            using (Aes aes = Aes.Create())
            {
                try
                {

                    // The key is derived from passw with Rfc2898DeriveBytes using the library's
                    // default iteration count and hash; the same 16-byte array serves as salt and
                    // as IV.
                    byte[] key = new byte[32];
                    byte[] saltBytes = new byte[16];

                    // Rfc2898DeriveBytes verwenden
                    using (var keyDerivation = new Rfc2898DeriveBytes(passw,
                                               saltBytes))
                    {
                        key = keyDerivation.GetBytes(32);
                    }
                    aes.Key = key;
                    aes.IV = saltBytes;

                    ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
                    // The input must be Base64; invalid Base64, a wrong password or bad padding
                    // all end in the catch, which returns an empty string.
                    byte[] encBytes = Convert.FromBase64String(encryptedText);
                    // Entschlüsseln
                    bytes = decryptor.TransformFinalBlock(encBytes,
                                                0, encBytes.Length);
                }
                catch
                {
                    return string.Empty;
                }
            }
            // The decrypted bytes are read as UTF-8 text.
            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        ///internes Passwort.
        /// </summary>
        private static string Ptext()
        {
           return "INTERNAL-PASSWORD";
        }
        /// <summary>
        /// extrahiert zum Suchtext den folgenden Text bis zum ·
        /// </summary>
        private static string ExtractSuchtext(string pageText, string suchPhrase)
        {

            // Only the first occurrence of the phrase is used; the result is the trimmed text
            // between its end and the next '·'.
            int startIndex = pageText.IndexOf(suchPhrase);
            if (startIndex >= 0)
            {
                startIndex += suchPhrase.Length;
                // For page text "X: abc · rest" and phrase "X:", the result is "abc".
                int endIndex = pageText.IndexOf("·", startIndex);
                if (endIndex >= startIndex)
                {
                    return pageText.Substring(startIndex, endIndex - startIndex).Trim();
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Wandelt einen String Byteweise in ein Byte-Array um
        /// </summary>
        public static byte[] MkStringInBytes(string s)
        {
            // A null string throws here.
            int count = s.Length;
            byte[] s1 = new byte[count];

            for (int i = 0; i < count; i++)
            {
                // Convert.ToByte(char) keeps the UTF-16 code unit and throws OverflowException for
                // characters above 255, so only Latin-1 characters are accepted.
                s1[i] = Convert.ToByte(s[i]);
            }

            return s1;
        }
    }
}
