/*
 * Keeps a name-to-file table of sounds and one shared SoundPlayer, reached through the lazily
 * created Instance. The constructor registers the name held in defaultSound, pointing at the ding
 * file under the windir media folder. LoadSoundToPlay looks up a name and starts an asynchronous
 * load into the player. PlayOnce, PlayLooping and StopPlaying act only once a load has completed,
 * so a load must be requested first; a play call before then does nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;
using System.ComponentModel;

namespace NewMiniBatteryExplorer.User_Interface
{
    public class SoundClass
    {
        /// <summary>
        /// The constructor reads this field as the key of the default entry, so changing it later
        /// does not rename that entry.
        /// </summary>
        public string defaultSound = "default";

        private Dictionary<string, SoundFileInfo> _soundFiles = new Dictionary<string, SoundFileInfo>();

        public struct SoundFileInfo
        {
            public string name;
            public string path;
            public bool bLoaded;
        }

        //Singleton
        private static SoundClass m_instance;
        public static SoundClass Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new SoundClass();
                return m_instance;
            }
        }

        private SoundPlayer _soundPlayer;
        private SoundClass()
        {
            SoundFileInfo fileInfo;
            fileInfo.bLoaded = false;
            fileInfo.name = defaultSound;
            fileInfo.path = Environment.GetEnvironmentVariable("windir") + @"\media\ding.wav";
            _soundFiles.Add(fileInfo.name, fileInfo);

            _soundPlayer = new SoundPlayer();
            _soundPlayer.LoadCompleted += new AsyncCompletedEventHandler(SoundLoadCompleted);
        }

        private void SoundLoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if name is already registered, the default name
        /// included.
        /// </summary>
        public void AddNewSound(string name, string path)
        {
            SoundFileInfo fileInfo = new SoundFileInfo();
            fileInfo.bLoaded = false;
            fileInfo.name = name;
            fileInfo.path = path;
            _soundFiles.Add(fileInfo.name, fileInfo);
        }

        /// <summary>
        /// Returns false for an unknown name and leaves the player's current SoundLocation as it
        /// was. A true result means only that the name was found and a load was started, not that
        /// the file has finished loading.
        /// </summary>
        public bool LoadSoundToPlay(string name)
        {
            SoundFileInfo fileInfo;
            bool bResult = false;

            try
            {
                bResult = _soundFiles.TryGetValue(name, out fileInfo);
                if (bResult)
                {
                    _soundPlayer.SoundLocation = fileInfo.path;
                    // There is a single player, so loading another sound replaces the previous one
                    // as what the play methods use.
                    _soundPlayer.LoadAsync();
                }
            }
            catch (FileNotFoundException ex)
            {
                if (bResult)
                {
                    fileInfo = _soundFiles[name];
                    fileInfo.bLoaded = false;
                }
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
            catch (InvalidOperationException ex)
            {
                if (bResult)
                {
                    fileInfo = _soundFiles[name];
                    fileInfo.bLoaded = false;
                }
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
           
            catch (ArgumentNullException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
            return bResult;
        }

        public void LoadSoundToPlay()
        {
            LoadSoundToPlay(defaultSound);
        }

        public void PlayOnce()
        {
            if (_soundPlayer.IsLoadCompleted)
                _soundPlayer.Play();
        }

        public void PlayLooping()
        {
            if (_soundPlayer.IsLoadCompleted)
                _soundPlayer.PlayLooping();
        }

        public void StopPlaying()
        {
            if (_soundPlayer.IsLoadCompleted)
                _soundPlayer.Stop();
        }


    }

}
