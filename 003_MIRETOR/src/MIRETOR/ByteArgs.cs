/*
 * Declares the void delegate signature that handlers receiving a ByteArgs must match.
 */
namespace MIRETOR
{
	public delegate void BytesDownloadedEventHandler(ByteArgs e);
}
