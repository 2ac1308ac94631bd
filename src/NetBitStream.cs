/// <summary>
/// A stream of message bytes that NetPacket.CopyBytes copies into a packet (at most 516 bytes).
/// </summary>
public class NetBitStream
{
    public byte[] BYTES = new byte[0];

    public int Length()
    {
        return BYTES.Length;
    }
}
