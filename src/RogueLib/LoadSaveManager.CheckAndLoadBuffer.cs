/*
 * Finds, loads and deletes saved game state across the numbered state slot files, tracked through
 * DataPrefs, and a fallback RogueState.bytes file. Check and LoadBuffer search in the same order:
 * the current slot, then the previous slot once, then the fallback file. LoadBuffer decrypts the
 * bytes it finds, checks a "game" tag and a version byte, and passes the reader to the matching
 * LoadBufferVersionN method, which fills readBuffer. Errors go to DebugPrint, which adds them to
 * ErrorMessage.
 */
namespace RogueLib
{
    using System.IO;
    using PellevoLib;
    using PellevoLib.CS;
    using UnityEngine;

    public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
    {
        /// <summary>
        /// Removes both slot files and the fallback file, each only if it exists, so a missing file
        /// is skipped without an exception. Nothing in DataPrefs is changed here.
        /// </summary>
        public void Delete()
        {
            if (File.Exists(Application.persistentDataPath + "/state1.dat"))
            {
                System.IO.File.Delete(Application.persistentDataPath + "/state1.dat");
            }
            if (File.Exists(Application.persistentDataPath + "/state2.dat"))
            {
                System.IO.File.Delete(Application.persistentDataPath + "/state2.dat");
            }
            if (File.Exists(Application.persistentDataPath + "/RogueState.bytes"))
            {
                System.IO.File.Delete(Application.persistentDataPath + "/RogueState.bytes");
            }
        }

        /// <summary>
        /// Reports whether a save can be found, using the same search order as LoadBuffer. A slot
        /// counts only when DataPrefs.LoadFile returns bytes, but the fallback counts as soon as
        /// the file exists. Nothing is decrypted or parsed, so true does not mean LoadBuffer will
        /// succeed.
        /// </summary>
        public bool Check()
        {
            byte[] u = null;
            string path = string.Empty;
            DataPrefs.DataFAT nowD = DataPrefs.GetNow("state");
            if (nowD != null)
            {
                // The slot number is added straight to the name, so a slot whose no is 2 gives
                // PersistentDataPath + "state2.dat".
                path = FileManager.FileIOManager.PersistentDataPath + "state" + nowD.no + ".dat";
                u = DataPrefs.LoadFile(path, nowD);
                // Steps back one slot only if reading the current slot returned null and MovePrev
                // returned true. It tries at most one earlier slot, and MovePrev changes what
                // GetNow returns afterwards.
                if ((u == null) && DataPrefs.MovePrev("state"))
                {
                    nowD = DataPrefs.GetNow("state");
                    if (nowD != null)
                    {
                        path = FileManager.FileIOManager.PersistentDataPath + "state" + nowD.no + ".dat";
                        u = DataPrefs.LoadFile(path, nowD);
                    }
                }
            }
            if (u == null)
            {
                path = Application.persistentDataPath + "/RogueState.bytes";
                if (!File.Exists(path))
                {
                    return false;
                }
            }
            // The logging action is handed to Configure.Condition under the
            // "SaveLoad.DebugLog.FileName" key together with the path that matched.
            Configure.Condition("SaveLoad.DebugLog.FileName", () => Debug.Log("<color=red><b>[check] " + path + "</b></color>"));
            return true;
        }

        private bool LoadBuffer()
        {
            // Reset comes first so no data from an earlier load is left in readBuffer, including
            // when this method returns false.
            this.readBuffer.Reset();
            byte[] fileBytes = null;
            string path = string.Empty;
            DataPrefs.DataFAT nowD = DataPrefs.GetNow("state");
            if (nowD != null)
            {
                path = FileManager.FileIOManager.PersistentDataPath + "state" + nowD.no + ".dat";
                fileBytes = DataPrefs.LoadFile(path, nowD);
                if ((fileBytes == null) && DataPrefs.MovePrev("state"))
                {
                    nowD = DataPrefs.GetNow("state");
                    if (nowD != null)
                    {
                        path = FileManager.FileIOManager.PersistentDataPath + "state" + nowD.no + ".dat";
                        fileBytes = DataPrefs.LoadFile(path, nowD);
                    }
                }
            }
            if (fileBytes == null)
            {
                path = Application.persistentDataPath + "/RogueState.bytes";
                // The fallback file is read with the LoadFile overload that takes no slot entry. A
                // missing or unreadable fallback leaves fileBytes null, and the method returns
                // false.
                fileBytes = DataPrefs.LoadFile(path);
            }
            if (fileBytes != null)
            {
                Configure.Condition("SaveLoad.DebugLog.FileName", () => Debug.Log("<color=red><b>[load] " + path + "</b></color>"));
                FileEncryptDecrypt crypto = new FileEncryptDecrypt();
                // Decrypt runs outside the try below, so an exception thrown here reaches the
                // caller and is not turned into false.
                fileBytes = crypto.Decrypt(fileBytes, rgbKey);
                using (MemoryStream st = new MemoryStream(fileBytes))
                {
                    try
                    {
                        st.Seek(0L, SeekOrigin.Begin);
                        using (BinaryReader reader = new BinaryReader(st))
                        {
                            // The data must start with a length-prefixed string equal to "game".
                            // If it does not, reading stops and the method returns false.
                            if (reader.ReadString() == "game")
                            {
                                this.readBuffer.gameHeaderData.version = reader.ReadByte();
                                // Each version byte has its own reader for the layout that
                                // follows. A byte that matches no branch, or a missing tag, falls
                                // through to return false.
                                if (this.readBuffer.gameHeaderData.version == 0x12)
                                {
                                    return this.LoadBufferVersion12(reader);
                                }
                                if (this.readBuffer.gameHeaderData.version == 0x11)
                                {
                                    return this.LoadBufferVersion11(reader);
                                }
                                if (this.readBuffer.gameHeaderData.version == 0x10)
                                {
                                    return this.LoadBufferVersion10(reader);
                                }
                                if (this.readBuffer.gameHeaderData.version == 9)
                                {
                                    return this.LoadBufferVersion9(reader);
                                }
                                if (this.readBuffer.gameHeaderData.version == 8)
                                {
                                    return this.LoadBufferVersion8(reader);
                                }
                                if (this.readBuffer.gameHeaderData.version == 7)
                                {
                                    return this.LoadBufferVersion7(reader);
                                }
                                if (this.readBuffer.gameHeaderData.version == 6)
                                {
                                    return this.LoadBufferVersion6(reader);
                                }
                                if (this.readBuffer.gameHeaderData.version == 5)
                                {
                                    return this.LoadBufferVersion5(reader);
                                }
                                if (this.readBuffer.gameHeaderData.version == 4)
                                {
                                    return this.LoadBufferVersion4(reader);
                                }
                                if (this.readBuffer.gameHeaderData.version == 3)
                                {
                                    return this.LoadBufferVersion3(reader);
                                }
                                if (this.readBuffer.gameHeaderData.version == 2)
                                {
                                    return this.LoadBufferVersion2(reader);
                                }
                                if (this.readBuffer.gameHeaderData.version == 1)
                                {
                                    return this.LoadBufferVersion1(reader);
                                }
                            }
                        }
                        return false;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the message to ErrorMessage after one space, so "a" then "b" turns an empty
        /// ErrorMessage into " a b".
        /// </summary>
        private void DebugPrint(string msg)
        {
            this.ErrorMessage = this.ErrorMessage + " " + msg;
            // Also hands the message to an SDK error log, through Configure.Condition under the
            // "Dev" key.
            Configure.Condition("Dev", () => DeployGateSDK.LogError(msg));
        }
    }
}
