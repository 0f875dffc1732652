/*
 * Plain data classes, one per table, plus a manager for each that loads rows and indexes them by
 * pid. Each manager's InitHashData calls the base class's Init, then GetBeanList, and copies every
 * row into a Dictionary keyed by GetPid(). GetNdbName gives the table name and GetBeanType
 * resolves the row class by its simple name. GetItemByKey and GetItemByKeyForeach differ only in
 * whether a miss is logged. Until InitHashData has run, each dictionary is empty, so every lookup
 * returns null.
 */
using excel2db_read.excel2db;
using UnityEngine;

/// <summary>
/// One row of the P_LevelChallenge table. Fields stay at their zero defaults until a setter runs.
/// Only pid is read by the shown code, as the dictionary key.
/// </summary>
public class P_LevelChallengeData
{
    /// <summary>
    /// Dictionary key in LevelChallengeDataManager. Two rows with the same pid make InitHashData
    /// throw.
    /// </summary>
    private int pid;
    private int ArrowMaxCount;
    private int RequireScore;
    private int WhetherMove;
    private float MoveSpeed;
    private int WhetherRotate;
    private int WhetherChangeSpeed;
    private float RotateSpeed;
    private float ModelPosZ;
    private int ModelType;
    private int CoinsLose;

    public int GetPid()
    {
        return pid;
    }

    public void SetPid(int pid)
    {
        this.pid = pid;
    }

    public int GetArrowMaxCount()
    {
        return ArrowMaxCount;
    }

    public void SetArrowMaxCount(int ArrowMaxCount)
    {
        this.ArrowMaxCount = ArrowMaxCount;
    }

    public int GetRequireScore()
    {
        return RequireScore;
    }

    public void SetRequireScore(int RequireScore)
    {
        this.RequireScore = RequireScore;
    }

    public int GetWhetherMove()
    {
        return WhetherMove;
    }

    public void SetWhetherMove(int WhetherMove)
    {
        this.WhetherMove = WhetherMove;
    }

    public float GetMoveSpeed()
    {
        return MoveSpeed;
    }

    public void SetMoveSpeed(float MoveSpeed)
    {
        this.MoveSpeed = MoveSpeed;
    }

    public int GetWhetherRotate()
    {
        return WhetherRotate;
    }

    public void SetWhetherRotate(int WhetherRotate)
    {
        this.WhetherRotate = WhetherRotate;
    }

    public int GetWhetherChangeSpeed()
    {
        return WhetherChangeSpeed;
    }

    public void SetWhetherChangeSpeed(int WhetherChangeSpeed)
    {
        this.WhetherChangeSpeed = WhetherChangeSpeed;
    }

    public float GetRotateSpeed()
    {
        return RotateSpeed;
    }

    public void SetRotateSpeed(float RotateSpeed)
    {
        this.RotateSpeed = RotateSpeed;
    }

    public float GetModelPosZ()
    {
        return ModelPosZ;
    }

    public void SetModelPosZ(float ModelPosZ)
    {
        this.ModelPosZ = ModelPosZ;
    }

    public int GetModelType()
    {
        return ModelType;
    }

    public void SetModelType(int ModelType)
    {
        this.ModelType = ModelType;
    }

    public int GetCoinsLose()
    {
        return CoinsLose;
    }

    public void SetCoinsLose(int CoinsLose)
    {
        this.CoinsLose = CoinsLose;
    }
}

/// <summary>
/// One row of the P_LevelModel table, holding a model position on three axes and two movement
/// values.
/// </summary>
public class P_LevelModelData
{
    /// <summary>
    /// Key for LevelModelDataManager's dictionary. It must be unique per table, for the same reason
    /// as in P_LevelChallengeData.
    /// </summary>
    private int pid;
    private float ModelPositionX;
    private float ModelPositionY;
    private float ModelPositionZ;
    private int MoveBaHuan;
    private float MoveSpeed;

    public int GetPid()
    {
        return pid;
    }

    public void SetPid(int pid)
    {
        this.pid = pid;
    }

    public float GetModelPositionX()
    {
        return ModelPositionX;
    }

    public void SetModelPositionX(float ModelPositionX)
    {
        this.ModelPositionX = ModelPositionX;
    }

    public float GetModelPositionY()
    {
        return ModelPositionY;
    }

    public void SetModelPositionY(float ModelPositionY)
    {
        this.ModelPositionY = ModelPositionY;
    }

    public float GetModelPositionZ()
    {
        return ModelPositionZ;
    }

    public void SetModelPositionZ(float ModelPositionZ)
    {
        this.ModelPositionZ = ModelPositionZ;
    }

    public int GetMoveBaHuan()
    {
        return MoveBaHuan;
    }

    public void SetMoveBaHuan(int MoveBaHuan)
    {
        this.MoveBaHuan = MoveBaHuan;
    }

    public float GetMoveSpeed()
    {
        return MoveSpeed;
    }

    public void SetMoveSpeed(float MoveSpeed)
    {
        this.MoveSpeed = MoveSpeed;
    }
}

/// <summary>
/// One row of the P_LevelTask table. It shares ArrowMaxCount, RequireScore and CoinsLose with
/// P_LevelChallengeData, but the two are separate objects in separate tables.
/// </summary>
public class P_LevelTaskData
{
    /// <summary>
    /// Key for LevelTaskDataManager's dictionary. It must be unique across the table's rows.
    /// </summary>
    private int pid;
    private int ArrowInitCount;
    private int ArrowMaxCount;
    private int RequireScore;
    private int MoreThan9Rings;
    private int MoreThan10Rings;
    private int MissedArrowLessThan;
    private int HitTheBullEye;
    private int Coins;
    private int CoinsMultiple;
    private int CoinsLose;

    public int GetPid()
    {
        return pid;
    }

    public void SetPid(int pid)
    {
        this.pid = pid;
    }

    public int GetArrowInitCount()
    {
        return ArrowInitCount;
    }

    public void SetArrowInitCount(int ArrowInitCount)
    {
        this.ArrowInitCount = ArrowInitCount;
    }

    public int GetArrowMaxCount()
    {
        return ArrowMaxCount;
    }

    public void SetArrowMaxCount(int ArrowMaxCount)
    {
        this.ArrowMaxCount = ArrowMaxCount;
    }

    public int GetRequireScore()
    {
        return RequireScore;
    }

    public void SetRequireScore(int RequireScore)
    {
        this.RequireScore = RequireScore;
    }

    public int GetMoreThan9Rings()
    {
        return MoreThan9Rings;
    }

    public void SetMoreThan9Rings(int MoreThan9Rings)
    {
        this.MoreThan9Rings = MoreThan9Rings;
    }

    public int GetMoreThan10Rings()
    {
        return MoreThan10Rings;
    }

    public void SetMoreThan10Rings(int MoreThan10Rings)
    {
        this.MoreThan10Rings = MoreThan10Rings;
    }

    public int GetMissedArrowLessThan()
    {
        return MissedArrowLessThan;
    }

    public void SetMissedArrowLessThan(int MissedArrowLessThan)
    {
        this.MissedArrowLessThan = MissedArrowLessThan;
    }

    public int GetHitTheBullEye()
    {
        return HitTheBullEye;
    }

    public void SetHitTheBullEye(int HitTheBullEye)
    {
        this.HitTheBullEye = HitTheBullEye;
    }

    public int GetCoins()
    {
        return Coins;
    }

    public void SetCoins(int Coins)
    {
        this.Coins = Coins;
    }

    public int GetCoinsMultiple()
    {
        return CoinsMultiple;
    }

    public void SetCoinsMultiple(int CoinsMultiple)
    {
        this.CoinsMultiple = CoinsMultiple;
    }

    public int GetCoinsLose()
    {
        return CoinsLose;
    }

    public void SetCoinsLose(int CoinsLose)
    {
        this.CoinsLose = CoinsLose;
    }
}

/// <summary>
/// One row of the P_ShopItemPrice table. It mixes int, float and string columns.
/// </summary>
public class P_ShopItemPriceData
{
    private int pid;
    private int Scene;
    private int Bow;
    private float BowPower;
    private float BowStability;
    private int Arrow;
    private int ArrowOneMoreCost;
    /// <summary>
    /// The string fields, unlike the numeric ones, are null rather than zero until their setters
    /// are called.
    /// </summary>
    private string ArrowInfo;
    private float WindDecreaseValue;
    private int Prop;
    private string PropInfo;
    private int Role;
    private string RoleInfo;
    private string SceneInfo;
    private int BuyItemCoins;

    public int GetPid()
    {
        return pid;
    }

    public void SetPid(int pid)
    {
        this.pid = pid;
    }

    public int GetScene()
    {
        return Scene;
    }

    public void SetScene(int Scene)
    {
        this.Scene = Scene;
    }

    public int GetBow()
    {
        return Bow;
    }

    public void SetBow(int Bow)
    {
        this.Bow = Bow;
    }

    public float GetBowPower()
    {
        return BowPower;
    }

    public void SetBowPower(float BowPower)
    {
        this.BowPower = BowPower;
    }

    public float GetBowStability()
    {
        return BowStability;
    }

    public void SetBowStability(float BowStability)
    {
        this.BowStability = BowStability;
    }

    public int GetArrow()
    {
        return Arrow;
    }

    public void SetArrow(int Arrow)
    {
        this.Arrow = Arrow;
    }

    public int GetArrowOneMoreCost()
    {
        return ArrowOneMoreCost;
    }

    public void SetArrowOneMoreCost(int ArrowOneMoreCost)
    {
        this.ArrowOneMoreCost = ArrowOneMoreCost;
    }

    public string GetArrowInfo()
    {
        return ArrowInfo;
    }

    public void SetArrowInfo(string ArrowInfo)
    {
        this.ArrowInfo = ArrowInfo;
    }

    public float GetWindDecreaseValue()
    {
        return WindDecreaseValue;
    }

    public void SetWindDecreaseValue(float WindDecreaseValue)
    {
        this.WindDecreaseValue = WindDecreaseValue;
    }

    public int GetProp()
    {
        return Prop;
    }

    public void SetProp(int Prop)
    {
        this.Prop = Prop;
    }

    public string GetPropInfo()
    {
        return PropInfo;
    }

    public void SetPropInfo(string PropInfo)
    {
        this.PropInfo = PropInfo;
    }

    public int GetRole()
    {
        return Role;
    }

    public void SetRole(int Role)
    {
        this.Role = Role;
    }

    public string GetRoleInfo()
    {
        return RoleInfo;
    }

    public void SetRoleInfo(string RoleInfo)
    {
        this.RoleInfo = RoleInfo;
    }

    public string GetSceneInfo()
    {
        return SceneInfo;
    }

    public void SetSceneInfo(string SceneInfo)
    {
        this.SceneInfo = SceneInfo;
    }

    public int GetBuyItemCoins()
    {
        return BuyItemCoins;
    }

    public void SetBuyItemCoins(int BuyItemCoins)
    {
        this.BuyItemCoins = BuyItemCoins;
    }
}

/// <summary>
/// Pairs the P_LevelChallenge table name and row type with a pid index over the loaded rows.
/// </summary>
public class LevelChallengeDataManager : NdbDataManager<P_LevelChallengeData>
{
    /// <summary>
    /// Public and mutable. It is filled only by InitHashData, and lookups read it directly.
    /// </summary>
    public System.Collections.Generic.IDictionary<int, P_LevelChallengeData> _hashContainer
        = new System.Collections.Generic.Dictionary<int, P_LevelChallengeData>();

    /// <summary>
    /// Rebuilds the index from scratch. With rows of pid 1 and 2 loaded, the dictionary ends with
    /// exactly the keys 1 and 2.
    /// </summary>
    public override void InitHashData()
    {
        // Runs first so that GetBeanList, called next, reads from whatever state Init sets up in
        // the base class.
        Init();

        var list = GetBeanList();
        // Clearing first makes a second call replace the index instead of hitting duplicate-key
        // errors on rows already added.
        _hashContainer.Clear();
        foreach (var item in list)
        {
            // Dictionary.Add throws ArgumentException on a repeated pid. This aborts the loop and
            // leaves the index only partly filled.
            _hashContainer.Add(item.GetPid(), item);
        }
    }

    /// <summary>
    /// PrototypeManagerCenter prefixes this name to build a package path. Changing it changes that
    /// path.
    /// </summary>
    public override string GetNdbName()
    {
        return "P_LevelChallenge";
    }

    /// <summary>
    /// Type.GetType with an unqualified name searches only the calling assembly and the core
    /// library, and returns null when nothing matches.
    /// </summary>
    public override System.Type GetBeanType()
    {
        return System.Type.GetType("P_LevelChallengeData");
    }

    /// <summary>
    /// Lookup for callers that expect the pid to exist. A miss still returns null, but an error is
    /// also logged.
    /// </summary>
    public P_LevelChallengeData GetItemByKey(int pid)
    {
        P_LevelChallengeData item = null;
        // On a miss, TryGetValue sets item to null, which drives the check below.
        _hashContainer.TryGetValue(pid, out item);
        if (item == null)
        {
            // The message names the row type and the requested pid. Nothing is thrown, so the
            // caller must still handle null.
            Debug.LogError(GetBeanType().ToString() + "表中未找到此item pid:" + pid);
        }

        return item;
    }

    //防报错警告
    public P_LevelChallengeData GetItemByKeyForeach(int pid)
    {
        // Same lookup as GetItemByKey, but a miss returns null without logging. This lets callers
        // probe pids that may be absent without flooding the error log.
        P_LevelChallengeData item = null;
        _hashContainer.TryGetValue(pid, out item);
        return item;
    }
}


/// <summary>
/// Same load-and-index pattern as LevelChallengeDataManager, for P_LevelModel rows.
/// </summary>
public class LevelModelDataManager : NdbDataManager<P_LevelModelData>
{
    public System.Collections.Generic.IDictionary<int, P_LevelModelData> _hashContainer
        = new System.Collections.Generic.Dictionary<int, P_LevelModelData>();

    public override void InitHashData()
    {
        Init();

        var list = GetBeanList();
        // Cleared before refilling, so repeated initialisation does not collide with old keys.
        _hashContainer.Clear();
        foreach (var item in list)
        {
            // A duplicate pid throws here and stops indexing the remaining rows.
            _hashContainer.Add(item.GetPid(), item);
        }
    }

    public override string GetNdbName()
    {
        return "P_LevelModel";
    }

    public override System.Type GetBeanType()
    {
        return System.Type.GetType("P_LevelModelData");
    }

    public P_LevelModelData GetItemByKey(int pid)
    {
        P_LevelModelData item = null;
        _hashContainer.TryGetValue(pid, out item);
        if (item == null)
        {
            // Logged only on a miss. The null result is still returned.
            Debug.LogError(GetBeanType().ToString() + "表中未找到此item pid:" + pid);
        }

        return item;
    }

    //防报错警告
    public P_LevelModelData GetItemByKeyForeach(int pid)
    {
        P_LevelModelData item = null;
        _hashContainer.TryGetValue(pid, out item);
        return item;
    }
}

/// <summary>
/// Same load-and-index pattern, for P_LevelTask rows.
/// </summary>
public class LevelTaskDataManager : NdbDataManager<P_LevelTaskData>
{
    public System.Collections.Generic.IDictionary<int, P_LevelTaskData> _hashContainer
        = new System.Collections.Generic.Dictionary<int, P_LevelTaskData>();

    public override void InitHashData()
    {
        Init();

        var list = GetBeanList();
        _hashContainer.Clear();
        foreach (var item in list)
        {
            // A duplicate pid throws ArgumentException here.
            _hashContainer.Add(item.GetPid(), item);
        }
    }

    public override string GetNdbName()
    {
        return "P_LevelTask";
    }

    public override System.Type GetBeanType()
    {
        return System.Type.GetType("P_LevelTaskData");
    }

    public P_LevelTaskData GetItemByKey(int pid)
    {
        P_LevelTaskData item = null;
        _hashContainer.TryGetValue(pid, out item);
        if (item == null)
        {
            Debug.LogError(GetBeanType().ToString() + "表中未找到此item pid:" + pid);
        }

        return item;
    }

    //防报错警告
    public P_LevelTaskData GetItemByKeyForeach(int pid)
    {
        P_LevelTaskData item = null;
        _hashContainer.TryGetValue(pid, out item);
        return item;
    }
}

/// <summary>
/// Same load-and-index pattern, for P_ShopItemPrice rows.
/// </summary>
public class ShopItemPriceDataManager : NdbDataManager<P_ShopItemPriceData>
{
    public System.Collections.Generic.IDictionary<int, P_ShopItemPriceData> _hashContainer
        = new System.Collections.Generic.Dictionary<int, P_ShopItemPriceData>();

    public override void InitHashData()
    {
        Init();

        var list = GetBeanList();
        _hashContainer.Clear();
        foreach (var item in list)
        {
            // A duplicate pid throws ArgumentException here.
            _hashContainer.Add(item.GetPid(), item);
        }
    }

    public override string GetNdbName()
    {
        return "P_ShopItemPrice";
    }

    public override System.Type GetBeanType()
    {
        return System.Type.GetType("P_ShopItemPriceData");
    }

    public P_ShopItemPriceData GetItemByKey(int pid)
    {
        P_ShopItemPriceData item = null;
        _hashContainer.TryGetValue(pid, out item);
        if (item == null)
        {
            Debug.LogError(GetBeanType().ToString() + "表中未找到此item pid:" + pid);
        }

        return item;
    }

    //防报错警告
    public P_ShopItemPriceData GetItemByKeyForeach(int pid)
    {
        P_ShopItemPriceData item = null;
        _hashContainer.TryGetValue(pid, out item);
        // Returns null on a miss without logging.
        return item;
    }
}
