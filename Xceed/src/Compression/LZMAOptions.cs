/*
 * Holds LZMA encoder settings as two parallel arrays, with a property ID and a boxed value at each
 * matching index. Internal code passes both arrays on through PropertyIDs and Properties. The
 * public properties read and write fixed slots and check ranges on write. SetTemplate fills those
 * slots from a CompressionLevel. Both arrays are allocated only by the default constructor, so the
 * level constructor chains to it before applying the template.
 */
using System;

namespace Xceed.Compression
{
	public class LZMAOptions
    {
        #region Private Members

        /// <summary>
        /// propertyIDs[i] names the setting held in properties[i], so the order here must match the
        /// slot index each property uses.
        /// </summary>
        SevenZip.CoderPropID[] propertyIDs;
        /// <summary>
        /// Values are boxed ints for the sizes and bit counts, a string for the match finder and a
        /// bool for the end marker. The getters cast to exactly these types, so a value of any
        /// other type stored here makes them throw InvalidCastException.
        /// </summary>
        object[] properties;
        #endregion

        #region Public Constructors

        public LZMAOptions()
        {
            this.propertyIDs = new SevenZip.CoderPropID[]
              { 
                  SevenZip.CoderPropID.DictionarySize,
                  SevenZip.CoderPropID.PosStateBits,
                  SevenZip.CoderPropID.LitContextBits,
                  SevenZip.CoderPropID.LitPosBits,
                  SevenZip.CoderPropID.Algorithm,
                  SevenZip.CoderPropID.NumFastBytes,
                  SevenZip.CoderPropID.MatchFinder,
                  SevenZip.CoderPropID.EndMarker
              };

            // Defaults are an 8 MB dictionary, 2 position bits, 3 literal context bits, 0 literal
            // position bits, algorithm 2, 128 fast bytes, bt4 and the end marker on. Slot 4
            // (Algorithm) has no public property and keeps this value.
            this.properties = new object[]
            {
                8 * 1024 * 1024,
                2,
                3,
                0,
                2,
                128,
                "bt4",
                true
            };
        }

		
        /// <summary>
        /// Starts from the defaults, then SetTemplate overwrites every slot except Algorithm.
        /// </summary>
        public LZMAOptions( CompressionLevel level )
            : this()
        {
            this.SetTemplate( level );
        }
        #endregion Public Constructors

        #region Public Properties

        public int DictionarySize
        {
            get
            {
                return (int)this.properties[ 0 ];
            }
            set
            {
                // The upper bound 1024 * 1024 * 1024 is 1 << 30.
                if( ( value < 1 ) || ( value > 1024 * 1024 * 1024 ) )
                    throw new ArgumentOutOfRangeException( "The dictionary size must be between 1 byte and 1GB." );

                this.properties[ 0 ] = value;
            }
        }

        public byte NumPositionBits
        {
            get
            {
                // The value is boxed as an int, so it must be unboxed to int before being
                // narrowed; casting the box straight to byte would throw.
                return (byte)(int)this.properties[ 1 ];
            }
            set
            {
                if( value > 4 )
                    throw new ArgumentOutOfRangeException( "The number of position bits must be between 0 and 4." );

                // Stored as an int to keep the boxed type that the getter unboxes.
                this.properties[ 1 ] = (int)value;
            }
        }

        public byte NumLiteralContextBits
        {
            get
            {
                return (byte)(int)this.properties[ 2 ];
            }
            set
            {
                if( value > 8 )
                    throw new ArgumentOutOfRangeException( "The number of literal context bits must be between 0 and 8." );

                this.properties[ 2 ] = (int)value;
            }
        }

        public byte NumLiteralPositionBits
        {
            get
            {
                return (byte)(int)this.properties[ 3 ];
            }
            set
            {
                if( value > 4 )
                    throw new ArgumentOutOfRangeException( "The number of literal position bits must be between 0 and 4." );

                this.properties[ 3 ] = (int)value;
            }
        }

        public int NumFastBytes
        {
            get
            {
                return (int)this.properties[ 5 ];
            }
            set
            {
                if( ( value < 5 ) || ( value > 273 ) )
                    throw new ArgumentOutOfRangeException( "The number of fast bytes must be between 5 and 273." );

                this.properties[ 5 ] = value;
            }
        }

        public Compression.MatchFinder MatchFinder
        {
            get
            {
                // The stored string is parsed case-sensitively, so a name that matches no
                // MatchFinder member throws ArgumentException.
                return (Compression.MatchFinder)Enum.Parse( typeof( Compression.MatchFinder ), (string)this.properties[ 6 ], false );
            }
            set
            {
                // Stores the member name, for example "bt4", so that the getter can parse it back.
                this.properties[ 6 ] = value.ToString();
            }
        }

        public bool UseEndOfStreamMarker
        {
            get
            {
                return (bool)this.properties[ 7 ];
            }
            set
            {
                this.properties[ 7 ] = value;
            }
        }

        internal SevenZip.CoderPropID[] PropertyIDs
        {
            get
            {
                return this.propertyIDs;
            }
        }

        /// <summary>
        /// Returns the live array rather than a copy, so writes through it skip the setters' range
        /// checks.
        /// </summary>
        internal object[] Properties
        {
            get
            {
                return this.properties;
            }
        }
        #endregion

        #region Public methods

        public void SetTemplate( CompressionLevel compressionLevel )
        {
            // Depends on the integer values of the CompressionLevel members.
            int levelIndex = (int)compressionLevel;

            //Dictionary size
            if( levelIndex <= 5 )
            {
                // The size is 1 << (2 * level + 14). Level 0 gives 1 << 14 = 16 KB, level 3 gives
                // 1 << 20 = 1 MB, and level 5 gives 1 << 24 = 16 MB.
                this.DictionarySize = 1 << ( ( levelIndex * 2 ) + 14 );
            }
            else
            {
                // Level 6 gets 16 MB, the same as level 5, and every higher level gets 1 << 26 =
                // 64 MB.
                this.DictionarySize = ( levelIndex == 6 ) ? ( 1 << 24 ) : ( 1 << 26 );
            }

            //Number of fast bytes
            this.NumFastBytes = ( levelIndex < 7 ) ? 32 : 64;

            //Number of literal context bits
            this.NumLiteralContextBits = 3;

            //Number of literal position bits
            this.NumLiteralPositionBits = 0;

            //Number of position state bits
            this.NumPositionBits = 2;

            //Matchfinder
            // The LZMA coder has no bt5 match finder, so every level uses bt4.
            this.MatchFinder = Compression.MatchFinder.bt4;

            //End of stream marker
            this.UseEndOfStreamMarker = true;
        }
        #endregion
    }
}
