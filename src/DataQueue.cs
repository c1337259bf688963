using System;
using System.Text;

/// <summary>
/// Byte buffer written from the front and read back in the same order; the write and read
/// positions are separate, so a packet can fill a queue its caller then reads.
/// </summary>
public class DataQueue
{
	public byte[] mBuffer;
	private int iSize;
	private int iReadPos;

	public DataQueue(byte[] buffer)
	{
		mBuffer = buffer;
		iSize = buffer.Length;
	}

	public DataQueue(int size)
	{
		mBuffer = new byte[size];
	}

	public void Add(bool value)
	{
		Add(new byte[] { (byte)(value ? 1 : 0) });
	}

	public void Add(int value)
	{
		Add(BitConverter.GetBytes(value));
	}

	public void Add(long value)
	{
		Add(BitConverter.GetBytes(value));
	}

	/// <summary>
	/// An int length then the UTF-8 bytes; null is written as length -1 and read back as null.
	/// </summary>
	public void Add(string value)
	{
		if (value == null)
		{
			Add(-1);
			return;
		}
		byte[] bytes = Encoding.UTF8.GetBytes(value);
		Add(bytes.Length);
		Add(bytes);
	}

	private void Add(byte[] bytes)
	{
		if (iSize + bytes.Length > mBuffer.Length)
			Array.Resize(ref mBuffer, Math.Max(mBuffer.Length * 2, iSize + bytes.Length));
		Buffer.BlockCopy(bytes, 0, mBuffer, iSize, bytes.Length);
		iSize += bytes.Length;
	}

	public bool GetBoolean()
	{
		return mBuffer[iReadPos++] != 0;
	}

	public int GetInt()
	{
		int value = BitConverter.ToInt32(mBuffer, iReadPos);
		iReadPos += 4;
		return value;
	}

	public long GetLong()
	{
		long value = BitConverter.ToInt64(mBuffer, iReadPos);
		iReadPos += 8;
		return value;
	}

	public string GetString()
	{
		int length = GetInt();
		if (length < 0)
			return null;
		string value = Encoding.UTF8.GetString(mBuffer, iReadPos, length);
		iReadPos += length;
		return value;
	}

	public int GetBufferSize()
	{
		return iSize;
	}
}
