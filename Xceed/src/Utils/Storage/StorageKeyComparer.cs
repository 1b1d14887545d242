/*
 * Orders storage keys by disk number, then by offset, and throws when two keys' byte ranges
 * overlap.
 */
using System.Collections;
using System.Collections.Generic;
using Xceed.FileSystem;

namespace Xceed.Utils.Storage
{
	internal class StorageKeyComparer: IComparer, IComparer<StorageKey>
	{
		public StorageKeyComparer()
		{
		}

		public int Compare( object x, object y )
		{
			StorageKey leftKey = x as StorageKey;
			StorageKey rightKey = y as StorageKey;

			return this.Compare( leftKey, rightKey );
		}

		public int Compare( StorageKey leftKey, StorageKey rightKey )
		{
			if ( leftKey == null || rightKey == null )
				throw new FileSystemInternalException( "Invalid item comparison." );

			if ( leftKey == rightKey )
				return 0;

			if ( leftKey.DiskNumber != rightKey.DiskNumber )
			{
				if ( leftKey.DiskNumber < rightKey.DiskNumber )
					return -1;

				return 1;
			}

			// The left range must end at or before the right key's offset. For example, offset 10
			// with size 5 against offset 15 passes, but against offset 14 it throws.
			if ( leftKey.Offset < rightKey.Offset )
			{
				if ( checked( leftKey.Offset + leftKey.TotalSize ) > rightKey.Offset )
					throw new FileSystemInternalException( "Overlapping storage keys." );

				return -1;
			}

			if ( leftKey.Offset > rightKey.Offset )
			{
				if ( checked( rightKey.Offset + rightKey.TotalSize ) > leftKey.Offset )
					throw new FileSystemInternalException( "Overlapping storage keys." );

				return 1;
			}

			// At equal offsets, two non-empty keys conflict, and an empty key sorts before a
			// non-empty one. Two empty keys are ordered by hash code, so the result is never 0 for
			// distinct objects.
			if ( leftKey.TotalSize > 0L && rightKey.TotalSize > 0L )
				throw new FileSystemInternalException( "Overlapping storage keys." );

			if ( checked( leftKey.TotalSize + rightKey.TotalSize ) > 0L )
			{
				if ( leftKey.TotalSize != 0L )
					return 1;

				return -1;
			}

			int leftHashCode = leftKey.GetHashCode();
			int rightHashCode = rightKey.GetHashCode();

			if ( leftHashCode >= rightHashCode )
				return 1;
			
			return -1;
		}
	}
}
