/*
 * Client-side state and request hub for the flower feature: it opens the plant view, sends create,
 * state, water, garland and wear requests through PlantControl, and holds the owner, flower,
 * watering tick and garland data that PlantView reads when it refreshes. Experience, scale, colour
 * and garland-list queries delegate to the TFlower, TFlowerBg and TGarland tables.
 */
using Com.Data;
using System.Collections.Generic;
using Com.Game;
using UnityEngine;
using DORVOZA.Common;

public class PlantModel:BaseModel<PlantModel>
{
	//分享2.P555.每次打开Plant界面都先获取一次数据
	public void OpenPlantView(ulong pid) {
		// Data is requested from the open callback, each time the view is opened;
		// PlantView.UpdateView returns early while the view is not yet opened and loaded.
		Singleton<PlantView>.Instance.OpenView(0,()=> {
			GetPlant(pid);
		});
	}

    private ulong _flowerPid = 0;                       //当前获取花的pid,在收到消息后，如果和个人花的pid不一样则表示当前信息是别人的花的信息
	private PlantData _flower;                          //分享2.P555.当前的花对象，如果当前面板有没花的情况下再打开查看别人的花，这个对象会为null		

	public ulong pid;	                                //主人
	private bool _hasFlower;	                        //是否有花
	private uint _lastFlowerTick;	                    //最近浇水的时间
	private uint _garland;	                            //当前佩戴的花环

	public bool hasFlower { 
        get { return _hasFlower; }
        set { _hasFlower = value; }
    }

	public uint lastFlowerTick {
        get { return _lastFlowerTick; }
        set { _lastFlowerTick = value; }
    }

	public uint garland {
        get { return _garland; }
        set { _garland = value; }
    }

	public PlantData flower{
        get{
            // While hasFlower is false each read yields a new empty PlantData instead of the
            // stored one, so callers always get an object to read fields from.
            if(!hasFlower) return new PlantData();
            return _flower;
        }
        set{ 
            _flower = value; 
        }
    }

    #region 向服务器请求
    //请求花朵数据
    private void GetPlant(ulong pid)
    {
		Singleton<WaitingView> .Instance.OpenView();		//等待菊花
        // Remembered so GetGarland can fall back to the owner of the last requested flower when it
        // is passed 0.
        _flowerPid = pid;
        Singleton<PlantControl>.Instance.Send2701_RequestFlowerStateMsg(pid);
    }

    //请求装饰数据
    public void GetGarland(ulong pid)
    {
		Singleton<WaitingView> .Instance.OpenView();		//等待菊花
        // A pid of 0 means the owner of the last flower requested through GetPlant.
        if (pid == 0)
            pid = _flowerPid;
        Singleton<PlantControl>.Instance.Send2703_RequestHeadBorderMsg(pid);
    }

    //创建一朵花
    public void CreatePlant(byte potType,byte flowerType)
    {
		Singleton<WaitingView>.Instance.OpenView ();
		Singleton<PlantControl>.Instance.Send2700_CreateFlowerMsg (potType, flowerType);
	}

    //浇水
    public void WaterPlant(ulong flowerID)
    {
        // No waiting indicator is opened here; PlantView.ClickBtnWater opens it before calling
        // this.
        Singleton<PlantControl>.Instance.Send2702_WaterFlowerMsg(flowerID);
    }

    #endregion

    #region 经验值相关处理

    //获取花朵现在的等级
    public uint GetFlowerLevel(uint totalExp)
    {
        // Each experience query takes the flower's total experience, not the amount within a
        // level; PlantView passes both totalExp and totalExp - addExp to compare before and after
        // watering.
        return TFlower.GetLevel(totalExp);
    }

    //获取花朵经验值所属阶级
    public uint GetFlowerPhrase(uint totalExp)
    {
        return TFlower.GetPhrase(totalExp);
    }

    //获取一朵花溢出的经验比
    public uint GetOverFlowExp(uint totalExp)
    {
        return TFlower.GetOverFlowExp(totalExp);
    }

    //获取花的当前大小
    public float GetCurrentScale(uint totalExp)
    {
        return TFlower.GetCurrentScale(totalExp);
    }

    //获取花的阶级最小大小
    public float GetMinScale(uint totalExp)
    {
        return TFlower.GetMinScale(totalExp);
    }

    //获取升级所需的经验值
    public uint GetLevelUpExp(uint totalExp)
    {
        return TFlower.GetLevelUpExp(totalExp);
    }

    //获取当前等级要求的经验值
    public uint GetCurrentLevelExp(uint totalExp)
    {
        return TFlower.GetCurrentLevelExp(totalExp);
    }

    //获取花朵背景颜色
    public Color GetFlowerBg(int tick)
    {
        return TFlowerBg.GetCurrentBg(tick);
    }
    #endregion

    //用于保存后台给出的花环信息集合
    public Dictionary<uint, GarlandData> garlands 
        = new Dictionary<uint,GarlandData>();

    //获取可以购买的花环列表
    public List<uint> GetGarlandList(byte flowerType)
    {
        // PlantView starts its garland slot IDs from this list and then puts owned garlands, keyed
        // by ID in garlands, in front of it.
        return TGarland.GetGarlandList(flowerType);
    }  

    //花朵装上花环的时候施展的法术
    public void WearGarland(byte op,uint garlandID)
    {
        Singleton<PlantControl>.Instance.Send2704_HandlerHeadBorderMsg(op, garlandID);
    }
}
