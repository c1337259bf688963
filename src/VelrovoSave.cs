/*
 * Static access to one save file that holds region, consent, id and play-count values. Each
 * saveFile overload loads the file on first use, changes only the field that matches its index,
 * then rewrites the whole record. The readers never load anything; they return false, null or 0
 * until loadFile or a save has run.
 */
using UnityEngine;


public class VelrovoSave
{
    private const string LOGIN_FILE_NAME = "pzh_mobi.sav";

    public enum INDEX
    {
        IS_EU_COUNTRY = 0,
        AGREE_GDPR,
        UUID,
        AGREE_TERMS,
        PLAY_COUNT,
    }

    private static VelrovoSaveData mData = null;

    /// <summary>
    /// An index that has no matching branch here, such as PLAY_COUNT, changes nothing but still
    /// rewrites the file.
    /// </summary>
    public static void saveFile(INDEX index, bool state)
    {
        if (mData == null)
        {
            loadFile();
        }

        if (index == INDEX.IS_EU_COUNTRY)
            mData.SetIsEUCountry(state);
        else if (index == INDEX.AGREE_GDPR)
            mData.SetAgreeGDPR(state);
        else if (index == INDEX.AGREE_TERMS)
            mData.SetAgreeTerms(state);

        DataQueue data = mData.getData();

        SaveFile.saveFile(LOGIN_FILE_NAME, data.mBuffer, data.GetBufferSize());
    }

    public static void saveFile(INDEX index, string str)
    {
        if (mData == null)
        {
            loadFile();
        }

        if (index == INDEX.UUID)
            mData.SetUUID(str);

        DataQueue data = mData.getData();

        SaveFile.saveFile(LOGIN_FILE_NAME, data.mBuffer, data.GetBufferSize());
    }

    public static void saveFile(INDEX index, int value)
    {
        if (mData == null)
        {
            loadFile();
        }

        if(index == INDEX.PLAY_COUNT)
            mData.SetPlayCount(value);

        DataQueue data = mData.getData();

        SaveFile.saveFile(LOGIN_FILE_NAME, data.mBuffer, data.GetBufferSize());
    }

    public static void loadFile()
    {
        mData = new VelrovoSaveData(SaveFile.loadFile(LOGIN_FILE_NAME));
    }

    /// <summary>
    /// This does nothing before data is loaded. Otherwise, a stored count of 4 is saved as 5.
    /// </summary>
    public static void addPlayCount()
    {
        if(mData != null)
        {
            int playCount = mData.getPlayCount();
            saveFile(INDEX.PLAY_COUNT, playCount + 1);
        }
    }

    public static bool IsEUCountry()
    {
        if (mData != null)
            return mData.IsEUCountry();

        return false;
    }

    public static bool IsAgreeGEPR()
    {
        if (mData != null)
            return mData.IsAgreeGDRPR();

        return false;
    }

    public static string getUUID()
    {
        if(mData != null)
        {
            return mData.getUUID();
        }

        return null;
    }

    public static bool IsAgreeTerms()
    {
        if (mData != null) {
            return mData.IsAgreeTerms();
        }

        return false;
    }

    public static int GetPlayCount()
    {
        if(mData != null)
        {
            return mData.getPlayCount();
        }

        return 0;
    }

    // 이전 계정 인증 정보 삭제
    public static void deleteSignInFile()
    {
        // Only the file is removed; the cached mData stays in memory, so the next save writes
        // those values back.
        SaveFile.deleteFile(LOGIN_FILE_NAME);
    }
}
