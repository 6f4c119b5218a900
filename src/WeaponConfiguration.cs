/*
 * Holds the weapon shop configuration as plain data. Weapon carries per-level WeaponProperty
 * entries. Every priced item derives from BaseCommodity, whose cash and gold setters copy each
 * value into a Resource object, so the price and the unlock cost can also be read as Resource. The
 * outer class groups arrays of weapons, bulletproofs, gloves and payments, single instances of
 * each consumable item, and the items recommended on failure.
 */
using UnityEngine;
using SimpleJson;

public class WeaponConfiguration 
{
	// 武器种类
	public class Weapon
	{
	    public string id;
        public int needVideoTimes;
        public string name;
		public string showName;
		public string description;
		public int	pricePerClip;	// 弹药购买价格
		public int	buyClipCount;  // 弹药起始数量
		public string	feature; // for UI
		public WeaponProperty[] property;// 武器等级属性
	}

    /**
     * 基础类 包含cash gold的时候 每次赋值的时候都去赋值整个对象..因为需求 正常用户不能修改文件!
     * 
     */
    public class BaseCommodity
    {
        public int unlockLevel; // 解锁等级

        /// <summary>
        /// Must be non-null before cash or gold is assigned, because those setters write through to
        /// it.
        /// </summary>
        public Resource resource; //cash or gold

        //同样的把Resource对象拿出来 解锁资源
        public Resource unLockResource; //cash or gold
		// 强制去根据现金类型设置资源值
        private int _cash;
        private int _gold;
        private int _unlockGold;
        private int _unlockCash;

        /// <summary>
        /// Setting cash stores the value and copies it into resource. Writing resource.cash
        /// directly leaves this getter's value unchanged.
        /// </summary>
        public int cash
        {
            set
            {
                _cash = value;
                resource.cash = _cash;
            }
            get
            {
                return _cash;
            }
        }

        public int gold
        {
            set
            {
                _gold = value;
                resource.gold = _gold;
            }
            get
            {
                return _gold;
            }
        }

        //解锁的时候 金钱类型要判断 但是信息内部存储 
        public int unlockGold
        {
            // Writes through to unLockResource, which must already exist, or the assignment
            // throws.
            set
            {
                _unlockGold = value;
                unLockResource.gold = _unlockGold;
            }
            get
            {
                return _unlockGold;
            }
        }

        public int unlockCash
        {
            set
            {
                _unlockCash = value;
                unLockResource.cash = _unlockCash;
            }
            get
            {
                return _unlockCash;
            }
        }
    }

	// 武器等级属性 只有gold cash能更改
	public class WeaponProperty : BaseCommodity
	{
		public int   damage;
		public double fireRate;
		public double reloadRate;
		public int	  ammo;
		public double acc;

        /// <summary>
        /// Each R field sits beside a raw stat and is stored on its own, so changing one leaves the
        /// other as it was.
        /// </summary>
        public double Rdamage;
        public double RfireRate;
        public double RreloadRate;
        public double Rammo;
        public double Racc;
	}

    /**
     * 重复代码
     */
    public class ShopItem : BaseCommodity
    {
        public string name;
        public string altasName;
        public string description;


        public string id;
    }
    	// 护盾
	public class BulletProof : ShopItem
	{
		public int hp; // 生命值
	
	}

	// 手套
	public class Glove : ShopItem
	{
		public double increaseCash;
	}


	// 储子弹的
	public class GoldenClip : ShopItem
	{

	}

	// 给子弹储子弹的
	public class GoldenBullet:ShopItem
	{

	}

// grenade

	public class NormalGrenade : ShopItem
	{
		public int damage;
		public double range;
	}
	
	public class HighGrenade : ShopItem
	{
		public int damage;
		public double range;
	}

	public class BurnGrenade : ShopItem
	{
		public int damage;
		public double range;
	}



	// 医药包
	public class HealthRecover : ShopItem
	{
		public int health; // 生命值
	}

	//持续时间
	public class TimeFreeze : ShopItem
	{
		public double duration; // 持续时间
	}
	
	public class HeadLargen:ShopItem
	{
		public double duration;
	}

	public class ZombieAttractTarget:ShopItem
	{
		public int hp;
	}


    // 付费商品

    public class Payment : ShopItem
    {
        public int dollar;
        //打折比例
        public double cutOffRate;
        // gem can be converted from dollar, we pre-define the relationship here
        public string sku;
        public bool isHot;
        public int buffUp;
        public bool isAvailable;
    }

    
    public WeaponConfiguration.Weapon[] weapons;

    //对于数组的使用 ... 如果是[class] 那么data需要强转as class对象的形式真正被赋值
    public WeaponConfiguration.BulletProof[] bulletProofs;
	
    public WeaponConfiguration.Glove[] gloves;
	
    /// <summary>
    /// Each of these is a single instance, unlike the arrays of weapons, gloves and payments.
    /// </summary>
    public WeaponConfiguration.GoldenClip goldenClip;
    public WeaponConfiguration.GoldenBullet goldenBullet;

	public WeaponConfiguration.NormalGrenade normalGrenade;
	public WeaponConfiguration.HighGrenade highGrenade;
	public WeaponConfiguration.BurnGrenade burnGrenade;
	public WeaponConfiguration.HealthRecover healthRecover;
	public WeaponConfiguration.TimeFreeze timeFreeze;
	public WeaponConfiguration.HeadLargen headLargen;
	public WeaponConfiguration.ZombieAttractTarget zombieAttractTarget;



    public WeaponConfiguration.Payment[] payments;
    
    public WeaponConfiguration.Payment[] specialOffPayments;

    /// <summary>
    /// item is typed as ShopItem, so it can hold any item subclass; isItem is a separate flag
    /// stored beside it.
    /// </summary>
    public class FailRecommendItem {
        public string name;
        public string description;
        public WeaponConfiguration.ShopItem item;
        public bool isItem;
    }

    public WeaponConfiguration.FailRecommendItem[] failRecommendItems;
}
