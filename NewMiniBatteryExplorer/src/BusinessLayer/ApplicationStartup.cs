using System;
using System.IO;
using BLayer.VOW.Entities;
using SystemController;

namespace NewMiniBatteryExplorer.BusinessLayer
{
    /// <summary>
    /// Start-up work that waits for a given point of the program's start. After a connect, once
    /// the site model holds the monitor's data, the menus follow the monitor's session, and a
    /// monitor that reports a failed persistent storage gets its database restored.
    /// </summary>
    public class ApplicationStartup
    {
        public enum Enum_OperationMode
        {
            enNormal = 0,
            enPostConnectVOWIsReady
        }

        private Enum_OperationMode m_operationMode = Enum_OperationMode.enNormal;

        public void Initialize(Enum_OperationMode operationMode)
        {
            m_operationMode = operationMode;
        }

        public void Update()
        {
            if (m_operationMode != Enum_OperationMode.enPostConnectVOWIsReady)
                return;

            HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
            if (hw == null)
                return;

            MenuFunctionsClass.SetupMenuOptions(hw.CurrentSessionInfo.ConnectionType, SystemControllerClass.Instance.bHardwareConnectioned);

            if ((hw.Data.LinkerOperatingState & EnumLinkerOperatingState.PersistentStorageError) == EnumLinkerOperatingState.PersistentStorageError)
            {
                GuiStateMachineDelegates.DoLinkerDBRestore();
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// A file name, named after the present time, that does not yet exist in the folder.
        /// </summary>
        public static string GetDefaultNewFileName(string directory, string extension)
        {
            string name = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            string fileName = string.Format("{0}.{1}", name, extension);
            for (int i = 1; File.Exists(Path.Combine(directory, fileName)); i++)
            {
                fileName = string.Format("{0}_{1}.{2}", name, i, extension);
            }
            return fileName;
        }
    }
}
