/*
 * In-memory copy of the save record. The constructor reads five values in a fixed order, and
 * getData writes them in the same order, so any new field has to be added in the same position in
 * both. A null buffer gives false, null, false and 0.
 */
using UnityEngine;
using System.Text;


public class VelrovoSaveData
{
    public VelrovoSaveData(byte[] buff)
    {
        if (buff != null)
        {
            DataQueue data = new DataQueue(buff);
            isEUCountry = data.GetBoolean();
            isAgreeGDPR = data.GetBoolean();
            strUUID = data.GetString();
            isAgreeTerms = data.GetBoolean();
            iPlayCount = data.GetInt();
        }
        else
        {
            isEUCountry = false;
            isAgreeGDPR = false;
            strUUID = null;
            isAgreeTerms = false;
            iPlayCount = 0;
        }
    }

    // 저장소 값 변경 및 얻기
    public DataQueue getData()
    {
        // The buffer is sized as 2 + the UUID's buffer length + 1 + 4. If getBufferLength returned
        // 10, the queue would be 17 long.
        DataQueue data = new DataQueue(2 + StaticTools.getBufferLength(strUUID) + 1 + 4);

        data.Add(isEUCountry);
        data.Add(isAgreeGDPR);
        data.Add(strUUID);
        data.Add(isAgreeTerms);
        data.Add(iPlayCount);

        return data;
    }

    public void SetIsEUCountry(bool state)
    {
        isEUCountry = state;
    }

    public void SetAgreeGDPR(bool state)
    {
        isAgreeGDPR = state;
    }

    public void SetUUID(string str)
    {
        strUUID = str;
    }

    public void SetAgreeTerms(bool state)
    {
        isAgreeTerms = state;
    }

    public void SetPlayCount(int count)
    {
        iPlayCount = count;
    }

    public bool IsEUCountry()
    {
        return isEUCountry;
    }

    public bool IsAgreeGDRPR()
    {
        return isAgreeGDPR;
    }

    public string getUUID()
    {
        return strUUID;
    }

    public bool IsAgreeTerms()
    {
        return isAgreeTerms;
    }
    
    public int getPlayCount()
    {
        return iPlayCount;
    }
    
    /// <summary>
    /// Prints every field, including the UUID.
    /// </summary>
    public void log()
    {
        Log.Print("isEUCountry = " + isEUCountry);
        Log.Print("isAgreeGDPR = " + isAgreeGDPR);
        Log.Print("strUUID = " + strUUID);
        Log.Print("isAgreeTerms = " + isAgreeTerms);
        Log.Print("iPlayCount = " + iPlayCount);
    }

    // member var
    private bool isEUCountry;
    private bool isAgreeGDPR;
    private string strUUID;
    private bool isAgreeTerms;
    private int iPlayCount;
}
