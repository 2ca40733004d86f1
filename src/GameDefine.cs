using UnityEngine;

public class GameDefine
{
    public static int AltarFishChangeDays = 2;        // 2일 마다 신호새우 변경
    public static int FastBuildCostForHour = 60;      // 1시간 마다 바로완료 요구 비용
    /// <summary>
    /// Fish to raise a finished building one floor: F1 to F2 costs F1BuildHigherCost, F2 to F3
    /// costs F2BuildHigherCost.
    /// </summary>
    public static int F1BuildHigherCost = 1500;        // 1층 건물을 짓기 위해 필요한 기존 건물의 업그레이드 최소 비용
    public static int F2BuildHigherCost = 2000;        // 2층 건물을 짓기 위해 필요한 기존 건물의 업그레이드 최소 비용

    public static float F1BuildTimeH = 1.0f;           // 1층 건물을 짓기위해 최소 시간
    public static float F2BuildTimeH = 1.5f;           
    public static float F3BuildTimeH = 2.0f;           

    public static int AdoptCatRefreshTimeH = 3;         // 3시간 에 한번씩 새로운 풀에 4명의 고양이가 항해를 나가려 안달
    public static int GetPortRewardWaitingTimeH = 3;   // 고양이 들어오기 까지 걸리는 시간

    public static int ShareRewardPearl = 5;            // 하루 첫 공유 보상 진주
    public static int FacebookRewardPearl = 50;        // 페이스북 좋아요 보상 진주
    public static int PearlToFishAmount = 10000;       // pearltofish 의 물고기 수
    public static int SpecialSkillBoxAmount = 30;      // specialskillbox: 스킬마다 30개
    public static int[] PearlBoxAmounts = { 100, 300, 650, 1400, 3000 };   // pearlbox_1 ~ 5 의 진주 수

    public static Color YesBtnColor = new Color(1.0f, 0.6745098f, 0.6745098f);     // ffacac
    public static Color NoBtnColor = new Color(0.7647059f, 0.8352941f, 1.0f);      // c3d5ff
    
    public static string GetCurrencyImgName(ECurrencyType _type)
    {
        switch (_type)
        {
            case ECurrencyType.Fish:  return "Goods_Fish";
            case ECurrencyType.Pearl: return "Goods_Pearl";
        }

        // Unlisted currency types fall back to the fish icon.
        return "Goods_Fish";
    }

    public static int GetSpecialCatStartId(ELandType _type)
    {
        switch (_type)
        {
            case ELandType.Sand:       return 100;
            case ELandType.Whale:      return 200;
            case ELandType.Pirate:     return 300;
            case ELandType.BeigeRock:  return 400;
            case ELandType.Ice:        return 500;
            case ELandType.Space:      return 600; 
            case ELandType.Snack:      return 700; 
        }

        // Land types not listed give 0, which is no special cat ID range.
        return 0;
    }

    /// <summary>
    /// Each type is worth twice the one before, from 2 for Type_1 to 32768 for Type_15; unlisted
    /// types are worth 0.
    /// </summary>
    public static int GetFishValue(EFISH_TYPE _type)
    {
        switch (_type)
        {
            case EFISH_TYPE.Type_1: return 2;
            case EFISH_TYPE.Type_2: return 4;
            case EFISH_TYPE.Type_3: return 8;
            case EFISH_TYPE.Type_4: return 16;
            case EFISH_TYPE.Type_5: return 32;
            case EFISH_TYPE.Type_6: return 64;
            case EFISH_TYPE.Type_7: return 128;
            case EFISH_TYPE.Type_8: return 256;
            case EFISH_TYPE.Type_9: return 512;
            case EFISH_TYPE.Type_10: return 1024;
            case EFISH_TYPE.Type_11: return 2048;
            case EFISH_TYPE.Type_12: return 4096;
            case EFISH_TYPE.Type_13: return 8192;
            case EFISH_TYPE.Type_14: return 16384;
            case EFISH_TYPE.Type_15: return 32768;
        }

        return 0;
    }

    /// <summary>
    /// Sprite names are zero-based two-digit numbers, one below the type number; unlisted types
    /// show the bubble sprite.
    /// </summary>
    public static string GetFishSpriteName(EFISH_TYPE _type)
    {
        switch (_type)
        {
            case EFISH_TYPE.Type_1: return "00";
            case EFISH_TYPE.Type_2: return "01";
            case EFISH_TYPE.Type_3: return "02";
            case EFISH_TYPE.Type_4: return "03";
            case EFISH_TYPE.Type_5: return "04";
            case EFISH_TYPE.Type_6: return "05";
            case EFISH_TYPE.Type_7: return "06";
            case EFISH_TYPE.Type_8: return "07";
            case EFISH_TYPE.Type_9: return "08";
            case EFISH_TYPE.Type_10: return "09";
            case EFISH_TYPE.Type_11: return "10";
            case EFISH_TYPE.Type_12: return "11";
            case EFISH_TYPE.Type_13: return "12";
            case EFISH_TYPE.Type_14: return "13";
            case EFISH_TYPE.Type_15: return "14";
        }

        return "bubble";
    }

    /// <summary>
    /// Builds a text lookup key from the enum name, so renaming an enum member changes the key.
    /// </summary>
    public static string GetBuildingName(EBuildingType _type)
    {
        return string.Format("Name_{0}", _type.ToString());
    }

    public static string GetBuildingExplain(EBuildingType _type)
    {
        return string.Format("Explain_{0}", _type.ToString());
    }
}
