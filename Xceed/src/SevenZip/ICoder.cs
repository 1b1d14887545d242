using System;
using System.IO;

namespace SevenZip
{
	/// <summary>
	/// The exception that is thrown when an error in input stream occurs during decoding.
	/// </summary>
  class DataErrorException : ApplicationException 
  {
    /// <summary>
    /// Thrown while decoding when the input stream is malformed. The message is fixed.
    /// </summary>
    public DataErrorException(): base("Data Error") {}
  }

	/// <summary>
	/// The exception that is thrown when the value of an argument is outside the allowable range.
	/// </summary>
  class InvalidParamException : ApplicationException 
  {
    /// <summary>
    /// Thrown when a coder property value is outside its allowed range.
    /// </summary>
    public InvalidParamException(): base("Invalid Parameter") {}
  }

	/// <summary>
	/// Provides the fields that represent an initalization properties.
	/// </summary>
  enum CoderPropID
  {
    /// <summary>
    /// Members without an explicit value take the previous value plus one: UsedMemorySize is 0x401
    /// and Order 0x402.
    /// </summary>
    DictionarySize = 0x400,
    UsedMemorySize,
    Order,
    /// <summary>
    /// LitContextBits is 0x441 and LitPosBits 0x442.
    /// </summary>
    PosStateBits = 0x440,
    LitContextBits,
    LitPosBits,
    /// <summary>
    /// MatchFinder is 0x451. Each group keeps its own 0x10 block.
    /// </summary>
    NumFastBytes = 0x450,
    MatchFinder,
    NumPasses = 0x460,
    Algorithm = 0x470,
    MultiThread = 0x480,
    EndMarker = 0x490
  };

	/// <summary>
	/// Provides the fields that give the feedback status.
	/// </summary>
  interface ICodeProgress
  {
    /// <summary>
    /// Callback progress.
    /// </summary>
    void SetProgress(long inSize, long outSize);
  };

	/// <summary>
	/// Provides methods to compress or expand a stream.
	/// </summary>
  interface ICoder
	{
    /// <summary>
    /// Compresses inStream into outStream using given input and output sizes.
    /// </summary>
    /// <param name="inStream">
    /// The input stream.
    /// </param>
    /// <param name="outStream">
    /// The output stream.
    /// </param>
    /// <param name="inSize">
    /// Input Size.
    /// </param>
    /// <param name="outSize">
    /// Output Size.
    /// </param>
    /// <param name="progress">
    /// Callback progress reference.
    /// </param>
    /// <exception cref="SevenZip.DataErrorException">
    /// if input stream is not valid
    /// </exception>
    void Code(System.IO.Stream inStream, System.IO.Stream outStream,
				Int64 inSize, Int64 outSize, ICodeProgress progress);
	};
 
	/// <summary>
	/// Provides methods to set coder properties.
	/// </summary>
  interface ISetCoderProperties 
  {
    /// <summary>
    /// Set the coder properties.
    /// </summary>
    /// <param name="propIDs">
    /// The properties ids.
    /// </param>
    /// <param name="properties">
    /// The properties.
    /// </param>
    void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
  };

	/// <summary>
	/// Provides methods to write a coder properties.
	/// </summary>
  interface IWriteCoderProperties
  {
    /// <summary>
    /// Writes the coder properties.
    /// </summary>
    /// <param name="outStream">
    /// The output stream.
    /// </param>
    void WriteCoderProperties(System.IO.Stream outStream);
  }

	/// <summary>
	/// Provides methods to set decoder properties.
	/// </summary>
  interface ISetDecoderProperties
  {
    /// <summary>
    /// Set the decoder properties.
    /// </summary>
    /// <param name="properties">
    /// The properties.
    /// </param>
    void SetDecoderProperties(byte[] properties);
  }
}
