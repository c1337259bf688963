/*
 * Static region and consent state shared across the game. GetGDPRCountryCode fills gdprCountryCode
 * from the platform, and checkGDPRCountry must run after it. checkGDPRCountry matches that code
 * against the list and stores the EU flag. GetTermsAgree reads the stored terms agreement only
 * when the system language is Korean; for any other language it records agreement right away.
 */
using UnityEngine;

public class VelrovoCommon {

    public static string userCountryCode = "none";
	public static string gdprCountryCode = "none";
	public static bool isGDPRCountry = false;
	public static bool isFirstShowMoreGame = false;
    public static bool isTermsAgree = false;

    /// <summary>
    /// Entries are compared ignoring case, so a platform code of "DE" matches "de".
    /// </summary>
    public static string[] gdprCountryCodes = new string[]
    {
            "gr",
            "nl",
            "dk",
            "de",
            "lv",
            "ro",
            "lu",
            "lt",
            "mt",
            "be",
            "bg",
            "se",
            "es",
            "sk",
            "si",
            "ie",
            "ee",
            "gb",
            "at",
            "it",
            "cz",
            "hr",
            "cy",
            "pt",
            "pl",
            "fr",
            "fi",
            "hu",
            "is",
            "li",
            "no",
    };

    public static string PatchFileFullPathFromDisk
    {
        get
        {
            return Application.persistentDataPath + "/attachments";
        }
    }

    public static string PrePatchFileFullPathFromDisk
    {
        get
        {
            return  "preattachments";
        }
    }

    /// <summary>
    /// This sets a fixed "kr" and does not ask the platform.
    /// </summary>
    public static void GetCountryCode()
    {
        userCountryCode = "kr";
    }

	public static void GetGDPRCountryCode()
	{
		gdprCountryCode = PlatformToolsManager.Instance.GetGDPRCountryCode();
		// An empty or "none" result resets userCountryCode to "none". Any other result, including
		// "UN", is copied into userCountryCode as well.
		if (gdprCountryCode == "none" || gdprCountryCode == "" || gdprCountryCode == string.Empty)
		{
			userCountryCode = "none";
		}
		else
		{
			userCountryCode = gdprCountryCode;
		}
	}

    public static bool GetTermsAgree () {
        if (Application.systemLanguage == SystemLanguage.Korean) {
            isTermsAgree = VelrovoSave.IsAgreeTerms();
        }
        else {
            isTermsAgree = true;
            VelrovoSave.saveFile(VelrovoSave.INDEX.AGREE_TERMS, true);
        }

            return isTermsAgree;
    }

	public static bool checkGDPRCountry()
	{
        bool isGDPR = false;


        // "UN" is treated as unknown here, so it returns false without touching the save file.
        if(gdprCountryCode == "none" || gdprCountryCode == "UN" || gdprCountryCode == "" || gdprCountryCode == string.Empty)
		{
			return false;
		}

		for (int i = 0 ; i < gdprCountryCodes.Length ; i++)
		{
			if (gdprCountryCodes[i].Equals(gdprCountryCode, System.StringComparison.OrdinalIgnoreCase))
			{
				isGDPR = true;
				break;
			}
		}

		if (isGDPR)
		{
			// 유럽의 단말인지 저장
			VelrovoSave.saveFile(VelrovoSave.INDEX.IS_EU_COUNTRY, true);
			isGDPRCountry = true;

            Log.Print("==========================");
            Log.Print("VelrovoSave.IsAgreeGEPR() = " + VelrovoSave.IsAgreeGEPR());
            // The method returns true only for a listed country whose stored GDPR agreement is
            // false. The save call above has already loaded the data, so this reads the stored
            // value and not the default for data that is not loaded.
            if (VelrovoSave.IsAgreeGEPR() == false)
            {
                return true;
            }
            return false;
		}

        return false;
	}
}
