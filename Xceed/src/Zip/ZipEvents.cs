namespace Xceed.Zip {
	using System;
	using System.ComponentModel;
	using Xceed.FileSystem;

	#region ZipEvents Class

	/// <summary>
	/// Defines the events that are specific to a Zip Archive.
	/// </summary>
	public class ZipEvents: FileSystemEvents {
		/// <summary>
		/// Provides the 'factory' that creates a ZipEventsSession each time the Zip
		/// Archive is opened or a Stream is retrieved or opened.
		/// </summary>
		public override FileSystemEventsSession CreateSession( object sender, object userData ) {
			// Each open of the archive or of a stream gets its own session bound to this instance,
			// so per-operation state stays apart while the subscribers stay shared.
			return new ZipEventsSession( this, sender, userData );
		}

		/// <summary>
		/// Occurs whenever a zip item is read from the Zip Archive (read).
		/// </summary>
		public event ReadingZipItemProgressionEventHandler ReadingZipItemProgression;

		/// <summary>
		/// Occurs whenever a zip item is added to the Zip Archive (write).
		/// </summary>
		public event BuildingZipItemProgressionEventHandler BuildingZipItemProgression;

		/// <summary>
		/// Occurs whenever a block of bytes is added to the Zip Archive or a Zip Item (write).
		/// </summary>
		public event BuildingZipByteProgressionEventHandler BuildingZipByteProgression;

		/// <summary>
		/// Occurs whenever a block of bytes is compressed and copied from a Temporary
		/// file to the Zip Archive during the final step when saving a Zip Archive.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Obsolete( "This event is no longer raised as the zip file is now created directly in its final destination. You can use the GatheringZipContentByteProgression event to retrieve progress information during the step preceding the creation of the zip file." )]
		public event CopyingZipByteProgressionEventHandler CopyingZipByteProgression;

		/// <summary>
		/// Occurs whenever gathering the content (byte) of a .Zip archive, buffering 
		/// it temporarily to make it accessible to a third party component.
		/// The temporary buffer will be compressed and copied to the Zip Archive 
		/// once this step is completed.
		/// </summary>
		public event GatheringZipContentByteProgressionEventHandler GatheringZipContentByteProgression;

		/// <summary>
		/// Occurs when a zip item needs to be added, extracted or deleted from
		/// a different disk (read/write and modify).
		/// </summary>
		public event DiskRequiredEventHandler DiskRequired;

		/// <summary>
		/// Checks whether the Zip Archive has attached a ReadingZipItemProgression event handler.
		/// </summary>
		protected internal virtual bool WantsReadingZipItemProgression {
			// Callers can check this before building event arguments, so no progress objects are
			// allocated when nobody listens. Derived classes may override it to force or suppress
			// raising.
			get { return ( ReadingZipItemProgression != null ); }
		}

		/// <summary>
		/// Checks whether the Zip Archive has attached a BuildingZipItemProgression event handler.
		/// </summary>
		protected internal virtual bool WantsBuildingZipItemProgression {
			get { return ( BuildingZipItemProgression != null ); }
		}

		/// <summary>
		/// Checks whether the Zip Archive has attached a BuildingZipByteProgression event handler.
		/// </summary>
		protected internal virtual bool WantsBuildingZipByteProgression {
			get { return ( BuildingZipByteProgression != null ); }
		}

		/// <summary>
		/// Checks whether the Zip Archive has attached a CopyingZipByteProgression event handler.
		/// </summary>
		protected internal virtual bool WantsCopyingZipByteProgression {
			get { return ( CopyingZipByteProgression != null ); }
		}

		/// <summary>
		/// Checks whether the Zip Archive has attached a GatheringZipContentByteProgression event handler.
		/// </summary>
		protected internal virtual bool WantsGatheringZipContentByteProgression {
			get { return ( GatheringZipContentByteProgression != null ); }
		}

		/// <summary>
		/// Checks whether the Zip Archive has attached a DiskRequired event handler.
		/// </summary>
		protected internal virtual bool WantsDiskRequired {
			get { return ( DiskRequired != null ); }
		}

		/// <summary>
		/// Raises the ReadingZipItemProgression event.
		/// </summary>
		protected internal virtual void OnReadingZipItemProgression( object sender, ItemProgressionEventArgs e ) {
			// Arguments are checked before the subscriber test, so a bad sender or null args fail
			// even when no handler is attached.
			ValidateParams( sender, e );

			// The field is read twice, for the test and then for the call. If another thread
			// removes the last handler in between, the call can throw a NullReferenceException;
			// copying the field to a local first closes that gap.
			if( ReadingZipItemProgression != null )
				ReadingZipItemProgression( sender, e );
		}

		/// <summary>
		/// Raises the BuildingZipItemProgression event.
		/// </summary>
		protected internal virtual void OnBuildingZipItemProgression( object sender, ItemProgressionEventArgs e ) {
			ValidateParams( sender, e );

			if( BuildingZipItemProgression != null )
				BuildingZipItemProgression( sender, e );
		}

		/// <summary>
		/// Raises the BuildingZipByteProgression event.
		/// </summary>
		protected internal virtual void OnBuildingZipByteProgression( object sender, ByteProgressionEventArgs e ) {
			ValidateParams( sender, e );

			if( BuildingZipByteProgression != null )
				BuildingZipByteProgression( sender, e );
		}

		/// <summary>
		/// <para> Raises the CopyingZipByteProgression event. </para>
		/// <para> This method should no longer be called as the zip file is now 
		/// created directly in its final destination. You can override OnGatheringZipContentByteProgression 
		/// to retrieve progress information during the step preceding the creation of the zip file. </para>
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Obsolete( "This method should no longer be called as the zip file is now created directly in its final destination. You can override OnGatheringZipContentByteProgression to retrieve progress information during the step preceding the creation of the zip file." )]
		protected internal virtual void OnCopyingZipByteProgression( object sender, ByteProgressionEventArgs e ) {
			// Kept only so existing overrides and subscribers still compile. Validation still
			// runs, so a call with bad arguments fails the same way as the other raisers.
			ValidateParams( sender, e );

			// Handlers attached here are only reached if this method is called explicitly.
			if( CopyingZipByteProgression != null )
				CopyingZipByteProgression( sender, e );
		}

		/// <summary>
		/// Raises the GatheringZipContentByteProgression event.
		/// </summary>
		protected internal virtual void OnGatheringZipContentByteProgression( object sender, ByteProgressionEventArgs e ) {
			ValidateParams( sender, e );

			if( GatheringZipContentByteProgression != null )
				GatheringZipContentByteProgression( sender, e );
		}

		/// <summary>
		/// Raises the DiskRequired event.
		/// </summary>
		protected internal virtual void OnDiskRequired( object sender, DiskRequiredEventArgs e ) {
			// Handlers run synchronously on the calling thread, so the archive operation waits
			// until every subscriber has returned. A handler can therefore prepare the requested
			// disk before the operation continues.
			ValidateParams( sender, e );

			// With no subscriber the request simply passes through unanswered, so the work goes on
			// without any disk change being signalled.
			if( DiskRequired != null )
				DiskRequired( sender, e );
		}
	}

	#endregion
}
