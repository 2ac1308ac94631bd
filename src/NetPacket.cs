/*
 * A fixed 516-byte packet buffer whose message ID sits as a ushort at bytes 4 and 5; it is filled
 * either from a NetBitStream or with the ID alone.
 */
using UnityEngine;
using System.Net.Sockets;
using System;
using System.Collections.Generic;
using System.Text;


public class NetPacket
{
    public byte[] bytes;
    public Socket _peer;
    protected int _length;

    public string error = string.Empty;

    public NetPacket()
    {
        bytes = new byte[516];
    }

    //将NetBitStream复制至包中
    public void CopyBytes(NetBitStream stream)
    {
        stream.BYTES.CopyTo(bytes, 0);
        _length = stream.Length();
    }

    //当包为没有实参的封包时，此方法只设置帧的ID
    public void SetIDOnly(ushort msdid)
    {
        byte[] idfortransfor = System.BitConverter.GetBytes(msdid);
        idfortransfor.CopyTo(bytes, 4);
        // Length 6 covers the four leading bytes plus the two-byte ID.
        _length = 6;
    }

    //解析出msgid并返回
    public void TOID(out ushort msg_id)
    {
        msg_id = System.BitConverter.ToUInt16(bytes, 4);
    }

}
