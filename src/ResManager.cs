/*
 * Loads prefabs, sprites, materials and raw config bytes from Unity Resources folders, building
 * each path from a folder prefix and a name or number. Each loader returns whatever Resources.Load
 * or LoadAll gives back, so a missing asset comes back as null or an empty array. Only
 * LoadDataConfig logs anything.
 */
using UnityEngine;

public class ResManager : Singleton<ResManager>
{
    public GameObject LoadLv(int lv)
    {
        // For example, lv 3 loads the prefab at Game/LV/Lv_3.
        return Resources.Load<GameObject>("Game/LV/" + $"Lv_{lv}");
    }

    public GameObject LoadCourt(int index)
    {
        return Resources.Load<GameObject>("Game/Court/" + $"Court_{index}");
    }

    public GameObject LoadCarSkin(int index)
    {
        return Resources.Load<GameObject>("Car/" + $"Car_{index}");
    }
    public GameObject LoadPackSkin(int index)
    {
        return Resources.Load<GameObject>("Pack/" + $"Pack_{index}");
    }
    public GameObject LoadPlayerSkin(int index)
    {
        return Resources.Load<GameObject>("PlayerSkin/" + $"PlayerSkin_{index}");
    }

    public GameObject LoadSkin(string name)
    {
        // Unlike LoadPlayerSkin, this takes the asset name as given and looks in
        // Prefabs/PlayerSkin rather than PlayerSkin.
        return Resources.Load<GameObject>("Prefabs/PlayerSkin/" + $"{name}");
    }

    public GameObject LoadSkinUIItem(string name)
    {
        return Resources.Load<GameObject>("UI/" + $"{name}");
    }

    public Sprite LoadImg(string name)
    {
        return Resources.Load<Sprite>("UI/" + name);
    }

    public Material LoadQiuKuangMaterial(int id)
    {
        return Resources.Load<Material>("Material/" + $"QiuKuang_{id}");
    }
    public Material LoadGoldMaterial()
    {
        return Resources.Load<Material>("Material/" + "JinShu");
    }

    public Material LoadBallMateril(int id)
    {
        return Resources.Load<Material>("Material/" + $"Ball_{id}");
    }

    public Sprite LoadSprits(string name)
    {
        // Builds the same UI path as LoadImg, so both return the same sprite for a given name.
        return Resources.Load<Sprite>("UI/" + name);
    }

    public Sprite LoadSignSprits(int id)
    {
        return Resources.Load<Sprite>("UI/" + $"sign_{id}");
    }

    public Sprite[] LoadPlayerSprits()
    {
        // Returns every sprite stored at this path, such as all slices of a sprite sheet.
        return Resources.LoadAll<Sprite>("UI/YLZJ_Players");
    }


    public Sprite[] LoadCarSprits()
    {
        return Resources.LoadAll<Sprite>("UI/YLZJ_Cars");
    }
    public Sprite[] LoadPackSprits()
    {

        return Resources.LoadAll<Sprite>("UI/YLZJ_Packs");
    }
    /// <summary>
    /// 加载数据配置资源
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public byte[] LoadDataConfig(string path)
    {
        byte[] buffer = null;
        //加载数据资源 
        TextAsset resAsset = Resources.Load<TextAsset>(path);
        if (resAsset != null)
        {
            buffer = resAsset.bytes;
        }
        else
        {
            // When the asset is missing, this message and the second one below are both logged,
            // and null is returned.
            Debug.LogError("Cannot find data config, path: " + path);
        }
        if (buffer != null)
        {
            return buffer;
        }
        else
        {
            Debug.LogError("Cannot find data in path: " + path);
            return null;
        }
    }

    protected override void Init()
    {

    }

    protected override void UnInit()
    {

    }
}
