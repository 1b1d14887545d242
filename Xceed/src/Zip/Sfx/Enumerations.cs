using System;

namespace Xceed.Zip.Sfx
{
  public delegate void ChangedEventHandler( object sender, EventArgs e );

  /// <summary>
  /// Raises Changed when a setting of the extractor changes.
  /// </summary>
  public interface INotifyChanges
  {
    event ChangedEventHandler Changed;
  }

  /// <summary>
  /// The messages of the extractor's dialogs, in the order of DialogMessageList's defaults.
  /// </summary>
  public enum DialogMessages
  {
    Success = 0,
    Error,
    ErrorCreatingFolder,
    Introduction,
    License,
    DestinationFolder,
    Password,
    InsertLastDisk,
    InsertDisk,
    AbortUnzip,
    CreateFolder,
    Overwrite,
    Progress
  }

  /// <summary>
  /// The labels of the extractor's dialogs, in the order of DialogStringList's defaults.
  /// </summary>
  public enum DialogStrings
  {
    ProgressBar = 0,
    Title,
    CurrentFolder
  }

  /// <summary>
  /// The extractor's buttons, in the order of ButtonCaptionList's captions: Unzip to Refresh are
  /// the first eleven, then Agree and Refuse.
  /// </summary>
  public enum Buttons
  {
    Unzip = 0,
    Refresh = 10,
    Agree = 11,
    Refuse = 12
  }

  /// <summary>
  /// What the extractor does with a file that already exists; the configuration holds 0 to 3.
  /// </summary>
  public enum ExistingFileBehavior
  {
    Prompt = 0,
    Overwrite = 1,
    Skip = 2,
    OverwriteOlder = 3
  }
}
