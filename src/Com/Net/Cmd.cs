namespace Com.Net
{
	/// <summary>
	/// The message codes known to both client and server. Codes are grouped by hundreds per game
	/// area, and requests and their replies usually sit next to each other. A code must match the
	/// server exactly: changing a value here changes what goes over the wire.
	/// </summary>
	public class Cmd
	{

		/// <summary>
		/// Fingerprint of the protocol definition, compared against the server's copy. Regenerate
		/// it whenever codes or message layouts change.
		/// </summary>
		public const string protocol_md5 = "04295b2353caa829df1c6f123acbb970";

		public const int C_1000 = 1000; // 请求登录

		public const int C_1001 = 1001; // 户登录结果

		public const int C_1002 = 1002; // 查询角色信息

		public const int C_1003 = 1003; // 组合打孔结果

		public const int C_1004 = 1004; // 宝箱领取奖励

		public const int C_1005 = 1005; // 请求战场地图信息

		public const int C_1006 = 1006; // 战场地图信息返回

		public const int C_1007 = 1007; // 神器护盾充能

		public const int C_1008 = 1008; // 进入地图

		public const int C_1009 = 1009; // 同屏玩家信息返回

		/// <summary>
		/// The only code IsFightCmd recognises.
		/// </summary>
		public const int C_1010 = 1010; // 发起挑战请求

		public const int C_1011 = 1011; // 挑战结果

		public const int C_1012 = 1012; // 本次挑战结束，该地图进入冷却状态

		public const int C_1013 = 1013; // 请求开始检修

		public const int C_1014 = 1014; // 检修开始返回

		public const int C_1015 = 1015; // 任务状态变化

		public const int C_1016 = 1016; // 任务完成 进入重置冷却状态

		public const int C_1017 = 1017; // 请求闯关信息

		public const int C_1018 = 1018; // 获得体力礼包

		public const int C_1019 = 1019; // 闯关信息返回

		public const int C_1020 = 1020; // 调查点信息

		public const int C_1021 = 1021; // 调查点抽卡

		public const int C_1022 = 1022; // 进入调查

		public const int C_1023 = 1023; // 离开调查

		public const int C_1024 = 1024; // 调查奖励领取

		public const int C_1025 = 1025; // 调查奖励返回

		public const int C_1100 = 1100; // 通知升级

		public const int C_1101 = 1101; // 升级请求

		public const int C_1104 = 1104; // 宠物初始化成功

		public const int C_1105 = 1105; // 宠物继承信息

		public const int C_1106 = 1106; // 宠物喂养

		public const int C_1107 = 1107; // 宠物进化

		public const int C_1108 = 1108; // 宠物融合

		public const int C_1109 = 1109; // 宠物放生

		public const int C_1110 = 1110; // 宠物抽取

		public const int C_1111 = 1111; // 激活圣光

		public const int C_1112 = 1112; // 请求宠物丹

		public const int C_1113 = 1113; // 返回宠物丹

		public const int C_1114 = 1114; // 请求道具融合

		public const int C_1115 = 1115; // 返回道具融合

		public const int C_1116 = 1116; // 通知宠物信息

		public const int C_1117 = 1117; // 元素转化

		public const int C_1300 = 1300; // 请求酒馆信息

		public const int C_1301 = 1301; // 酒馆抽卡

		public const int C_1302 = 1302; // 酒馆信息返回

		public const int C_1303 = 1303; // 添加好友

		public const int C_1304 = 1304; // 添加好友通知

		public const int C_1306 = 1306; // 好友申请已处理

		public const int C_1307 = 1307; // 删除好友

		public const int C_1308 = 1308; // 查看好友信息

		public const int C_1309 = 1309; // 抢夺复仇列表

		public const int C_1310 = 1310; // 被抢夺复仇列表信息

		public const int C_1311 = 1311; // 剩余次数返回

		public const int C_1312 = 1312; // 偏好邮箱操作

		public const int C_1313 = 1313; // 刷新匹配列表

		public const int C_1314 = 1314; // 返回偏好列表

		public const int C_1315 = 1315; // 返回随机匹配列表

		public const int C_1316 = 1316; // 查询角色阵型请求

		public const int C_1317 = 1317; // 返回角色阵型信息

		public const int C_1318 = 1318; // 一键复仇请求

		public const int C_1319 = 1319; // 返回角色的英雄宠物信息

		public const int C_1320 = 1320;

		public const int C_1321 = 1321;

		public const int C_1322 = 1322; // 点赞

		public const int C_1323 = 1323;

		public const int C_1324 = 1324; // 天空列表数据返回

		public const int C_1325 = 1325;

		public const int C_1326 = 1326; // 从天空内选择好友添加通知

		public const int C_1327 = 1327; // 添加新的好友请求

		public const int C_1328 = 1328; // 添加新的好友返回

		public const int C_1400 = 1400; // 请求背包信息

		public const int C_1401 = 1401; // 背包信息返回

		public const int C_1402 = 1402; // 设置装备佩戴

		public const int C_1403 = 1403; // 设置装备脱下

		public const int C_1404 = 1404; // 强化装备

		public const int C_1405 = 1405; // 重置装备属性

		public const int C_1406 = 1406; // 请求道具信息

		public const int C_1407 = 1407; // 请求消耗品信息

		public const int C_1408 = 1408; // 消耗品信息返回

		public const int C_1409 = 1409; // 使用消耗品

		public const int C_1410 = 1410; // 出售消耗品

		public const int C_1411 = 1411; // 购买道具

		public const int C_1412 = 1412; // 消耗道具（）

		public const int C_1413 = 1413; // 批量佩戴装备

		public const int C_1414 = 1414; // 批量脱下装备

		public const int C_1415 = 1415; // 请求属性面板

		public const int C_1416 = 1416; // 返回属性面板

		public const int C_1417 = 1417; // 血脉觉醒

		public const int C_1418 = 1418; // 使用技能

		public const int C_1419 = 1419; // 添加技能

		public const int C_1420 = 1420; // 修改技能

		public const int C_1421 = 1421; // 删除技能

		public const int C_1422 = 1422; // 解锁背包格子

		public const int C_1423 = 1423; // 雕琢装备出售’

		public const int C_1424 = 1424; // 消耗地图上的任务宝箱

		public const int C_1425 = 1425; // 请求雕琢上限

		public const int C_1426 = 1426; // 返回雕琢上限

		public const int C_1427 = 1427; // 一键出售装备

		public const int C_1428 = 1428; // 批量强化装备

		public const int C_1429 = 1429; // 批量分解装备

		public const int C_1430 = 1430; // 一键强化装备

		public const int C_1431 = 1431; // 一键雕琢装备

		public const int C_1432 = 1432; // 雕琢满后不再弹出提示

		public const int C_1433 = 1433; // 雕琢数量购买

		public const int C_1434 = 1434; // 领取订阅奖励

		public const int C_1435 = 1435; // 初始化装备

		public const int C_1436 = 1436; // 请求今日战力值及排名

		public const int C_1450 = 1450; // 查看元素之池

		public const int C_1451 = 1451; // 返回元素之池

		public const int C_1500 = 1500; // 协会信息数据

		public const int C_1501 = 1501; // 协会信息返回

		public const int C_1502 = 1502; // 浏览协会列表

		public const int C_1503 = 1503; // 浏览协会返回

		public const int C_1504 = 1504; // 请求入会

		public const int C_1505 = 1505; // 申请入会结果

		public const int C_1506 = 1506; // 同意与拒绝入会

		public const int C_1507 = 1507; // 开除出会

		public const int C_1508 = 1508; // 查询成员信息

		public const int C_1509 = 1509; // 申请列表返回

		public const int C_1510 = 1510; // 信息设置

		public const int C_1511 = 1511; // 升级安排

		public const int C_1512 = 1512; // 是否达到升级最低等级限制回复

		public const int C_1513 = 1513; // 建设协会

		public const int C_1514 = 1514; // 修改协会名字

		public const int C_1515 = 1515; // 解散协会

		public const int C_1516 = 1516; // 软妹协会战信息初始化请求

		public const int C_1517 = 1517; // 软妹协会战信息初始化返回

		public const int C_1518 = 1518; // 软妹协会战报名

		public const int C_1519 = 1519; // 软妹协会战报名返回

		public const int C_1520 = 1520; // 软妹协会战鼓舞

		public const int C_1521 = 1521; // 软妹协会战鼓舞返回

		public const int C_1522 = 1522; // 协会日志

		public const int C_1523 = 1523; // 协会日志返回

		public const int C_1524 = 1524; // 设置职位

		public const int C_1525 = 1525; // 贡献魔石

		public const int C_1526 = 1526; // 贡献魔石返回

		public const int C_1600 = 1600; // 通关关卡请求

		public const int C_1601 = 1601; // 通关关卡返回

		public const int C_1602 = 1602; // 剑阵挑战请求

		public const int C_1603 = 1603; // 剑阵挑战返回

		public const int C_1604 = 1604; // 剑阵进阶请求

		public const int C_1605 = 1605; // 剑阵进阶返回

		public const int C_1606 = 1606; // 副本信息返回

		public const int C_1607 = 1607; // 副本冷却时间返回

		public const int C_1608 = 1608; // 挑战试炼之地请求

		public const int C_1609 = 1609; // 挑战试炼之地返回

		public const int C_1610 = 1610; // 宝箱全开请求

		public const int C_1611 = 1611; // 宝箱全开返回

		public const int C_1612 = 1612; // 副本扫荡

		public const int C_1613 = 1613; // 副本排行请求

		public const int C_1614 = 1614; // 跨服副本排行请求

		public const int C_1615 = 1615; // 副本排行返回

		public const int C_1616 = 1616; // 副本信息推送

		public const int C_1617 = 1617; // 充值刷新副本

		public const int C_1618 = 1618; // 查询活动副本信息返回

		public const int C_1619 = 1619; // 活动副本争霸赛排行返回

		public const int C_1620 = 1620; // 活动副本争霸赛积分兑换

		public const int C_1621 = 1621; // 争霸赛跨服排行返回

		public const int C_1622 = 1622; // 开启主角怪物 跨服

		public const int C_1700 = 1700; // 签到数据请求

		public const int C_1701 = 1701; // 签到数据

		public const int C_1702 = 1702; // 签到请求

		public const int C_1703 = 1703; // 签到返回

		public const int C_1704 = 1704; // 补签请求

		public const int C_1705 = 1705; // 补签返回

		public const int C_1706 = 1706; // 每日好礼请求

		public const int C_1707 = 1707; // 每日好礼请求

		public const int C_1708 = 1708; // 超值划算请求

		public const int C_1709 = 1709; // 超值划算返回

		public const int C_1710 = 1710; // 超值划算兑换请求

		public const int C_1711 = 1711; // 超值划算兑换返回

		public const int C_1712 = 1712; // 疯狂抢购请求

		public const int C_1713 = 1713; // 疯狂抢购请求返回

		public const int C_1714 = 1714; // 疯狂抢购购买请求

		/// <summary>
		/// Codes 1801 to 1805 fall below the 1810 threshold used by IsWatchCmd, so they are not
		/// treated as spectator codes.
		/// </summary>
		public const int C_1801 = 1801; // 洛伊斯梅鲁广播开启观战

		public const int C_1802 = 1802; // 开启观战

		public const int C_1803 = 1803; // 关闭观战

		public const int C_1804 = 1804; // 观战系统参战信息

		public const int C_1805 = 1805; // 通知目标返回点赞数

		/// <summary>
		/// Codes 1811 to 1828 lie within the range that IsWatchCmd accepts.
		/// </summary>
		public const int C_1811 = 1811; // 狩猎场查询

		public const int C_1812 = 1812; // 狩猎场排行查询结果获取

		public const int C_1813 = 1813; // 获取对战信息

		public const int C_1814 = 1814; // 战场列表请求

		public const int C_1815 = 1815; // 战场列表赛况数据

		public const int C_1816 = 1816; // 观战排行请求

		public const int C_1817 = 1817; // 观战排行数据

		public const int C_1818 = 1818; // 开启观战

		public const int C_1819 = 1819; // 关闭观战

		public const int C_1820 = 1820; // 我的竞猜请求

		public const int C_1821 = 1821; // 国王城排行竞猜

		public const int C_1822 = 1822; // 报名列表请求

		public const int C_1823 = 1823; // 报名列表数据返回

		public const int C_1824 = 1824; // 跨服报名

		public const int C_1825 = 1825; // 注意返回id

		public const int C_1826 = 1826; // 剑神对战信息返回

		public const int C_1827 = 1827; // 跨服竞猜情况推送

		public const int C_1828 = 1828; // 跨服战胜利请求

		/// <summary>
		/// 1900 is the exclusive upper bound of the spectator range in IsWatchCmd. Inserting a code
		/// between 1828 and 1899 would make that code count as a spectator code too.
		/// </summary>
		public const int C_1900 = 1900; // 聊天

		public const int C_1901 = 1901; // 聊天返回

		public const int C_1902 = 1902; // 聊天信息

		public const int C_1903 = 1903; // 登录返回聊天信息

		public const int C_1906 = 1906; // 弹出聊天框

		public const int C_1907 = 1907; // 请求聊天频道

		public const int C_1908 = 1908; // 发送回复

		public const int C_1909 = 1909; // 推送回复信息

		public const int C_1910 = 1910; // 小喇叭广播

		public const int C_1911 = 1911; // 小喇叭返回

		public const int C_1920 = 1920; // 世界频道广播

		public const int C_1921 = 1921; // 世界频道广播返回

		public const int C_1922 = 1922; // 讨伐Boss广播

		public const int C_1923 = 1923; // 讨伐Boss返回

		public const int C_1924 = 1924; // 个人讨伐Boss广播

		public const int C_1925 = 1925; // 讨伐排队广播

		public const int C_1926 = 1926; // 讨伐排队结果广播

		public const int C_1927 = 1927; // 地图广播

		public const int C_1928 = 1928; // 地图广播返回

		public const int C_1929 = 1929; // 邮件通知

		public const int C_1930 = 1930; // 跨服战结果通知

		public const int C_1931 = 1931; // 全服Boss护盾

		public const int C_1932 = 1932; // 上线跨服战通知

		public const int C_1933 = 1933; // 上线国王城通知

		public const int C_1934 = 1934; // 斩杀怪物通知

		public const int C_1935 = 1935; // 发送聊天摇色子结果

		public const int C_1936 = 1936; // 花费提示

		public const int C_2000 = 2000; // 解锁技能槽位

		public const int C_2001 = 2001; // 友情技能结点

		public const int C_2002 = 2002; // 返回解锁技能槽位消息

		public const int C_2003 = 2003; // 请求解锁技能槽位消息

		public const int C_2004 = 2004; // 返回激活状态

		public const int C_2100 = 2100; // 装备孔位预览请求

		public const int C_2101 = 2101; // 装备孔内容预览请求

		public const int C_2102 = 2102; // 返回装备孔位预览请求

		public const int C_2103 = 2103; // 将与返回装备孔位预览请求

		public const int C_2104 = 2104; // 返回装备孔内容预览请求

		public const int C_2200 = 2200; // 宠物孵化请求

		public const int C_2201 = 2201; // 宠物卵放入孵化器请求

		public const int C_2202 = 2202; // 宠物孵化成功返回

		public const int C_2203 = 2203; // 宠物孵化进度请求

		public const int C_2204 = 2204; // 宠物孵化进度返回

		public const int C_2205 = 2205; // 急速孵化请求（消耗魔石）

		public const int C_2206 = 2206; // 孵化结束请求

		public const int C_2207 = 2207; // 获取宠物卵列表请求

		public const int C_2208 = 2208; // 获取宠物卵列表返回

		public const int C_2209 = 2209; // 停止孵化通知

		public const int C_2210 = 2210; // 宠物卵详细信息请求

		public const int C_2300 = 2300; // 地迷宫信息请求

		public const int C_2301 = 2301; // 地宫迷宫信息返回

		public const int C_2302 = 2302; // 地宫迷宫进入请求

		public const int C_2303 = 2303; // 地迷宫进入返回

		public const int C_2304 = 2304; // 地宫迷宫退出

		public const int C_2305 = 2305; // 地宫迷宫信息推送

		public const int C_2306 = 2306; // 魔塔信息返回

		public const int C_2307 = 2307; // 魔塔挑战返回

		public const int C_2308 = 2308; // 魔塔购买次数

		public const int C_2309 = 2309; // 魔塔挑战返回数据2

		public const int C_2310 = 2310; // 挑战试炼之塔请求

		public const int C_2311 = 2311; // 挑战试炼之塔返回

		public const int C_2312 = 2312; // 购买开关 is_buy_lufei 鲁飞是否购买成功

		public const int C_2313 = 2313; // 魔塔扫荡

		public const int C_2314 = 2314; // 魔塔扫荡返回

		public const int C_2315 = 2315; // 请求魔塔今日最高层数

		public const int C_2400 = 2400; // 寻宝数据初始化

		public const int C_2401 = 2401; // 寻宝类型初始化

		public const int C_2402 = 2402; // 请求寻宝

		public const int C_2403 = 2403; // 寻宝结果返回

		public const int C_2404 = 2404; // 宝箱拾取结果

		public const int C_2405 = 2405; // 查看掷骰记录

		public const int C_2406 = 2406; // 请求掷骰请求

		public const int C_2407 = 2407; // 掷骰奖励领取成功

		public const int C_2408 = 2408; // 掷骰发生变化

		public const int C_2409 = 2409; // 申请好友同时申请

		public const int C_2410 = 2410; // 领取出行奖励

		public const int C_2411 = 2411; // 可出发的宇宙列表信息

		public const int C_2412 = 2412; // 请求开始旅行

		public const int C_2413 = 2413; // 行程表返回

		public const int C_2414 = 2414; // 进入旅行地

		public const int C_2415 = 2415; // 修正位置

		public const int C_2416 = 2416; // 体力数量变化

		public const int C_2417 = 2417; // 旅行结束

		public const int C_2418 = 2418; // 报名旅游数据返回

		public const int C_2419 = 2419; // 报名旅游请求

		public const int C_2500 = 2500; // 活动列表

		public const int C_2501 = 2501; // 返回列表事件消息

		public const int C_2502 = 2502; // 领取奖励请求请求及返回消息

		public const int C_2503 = 2503; // 幸运大抽奖请求抽奖

		public const int C_2504 = 2504; // 返回抽奖结果的消息  一个标识 二个标识 三个标识已达上限

		public const int C_2505 = 2505; // 神秘商店数据请求

		public const int C_2506 = 2506; // 神秘商店数据返回

		public const int C_2507 = 2507; // 神秘商店交易请求

		public const int C_2508 = 2508; // 神秘商店交易返回

		public const int C_2509 = 2509; // 神秘商店刷新请求

		public const int C_2510 = 2510; // 周日宝藏请求主界面消息

		public const int C_2511 = 2511; // 周日宝藏开启宝箱请求消息

		public const int C_2512 = 2512; // 周日宝藏主界面数据返回

		public const int C_2513 = 2513; // 周日宝藏开启宝箱数据返回

		public const int C_2514 = 2514; // 周日宝藏屏蔽点击返回

		public const int C_2600 = 2600; // 请求爬塔子界面信息

		public const int C_2601 = 2601; // 挑战无限爬塔请求

		public const int C_2602 = 2602; // 无限爬塔挑战返回

		public const int C_2603 = 2603; // 挑战无限爬塔成功请求奖励

		public const int C_2604 = 2604; // 无限爬塔排行

		public const int C_2605 = 2605; // 无限爬塔子界面头像

		public const int C_2700 = 2700; // 翻牌大师主界面请求

		public const int C_2701 = 2701; // 翻牌大师主界面数据返回

		public const int C_2702 = 2702; // 翻牌大师开始随机请求

		public const int C_2703 = 2703; // 翻牌大师数据返回

		public const int C_2704 = 2704; // 翻牌大师开始抽卡请求

		public const int C_2800 = 2800; // 世界boss战斗数据发送

		public const int C_2801 = 2801; // boss主界面数据请求

		public const int C_2802 = 2802; // boss主界面数据返回

		public const int C_2803 = 2803; // 拿取公共boss重生数据请求

		public const int C_2804 = 2804; // 公共boss数据返回

		public const int C_2805 = 2805; // 拿取跨服组boss重生数据请求

		public const int C_2806 = 2806; // 跨服boss数据返回

		public const int C_2807 = 2807; // 跨服伤害排行数据请求

		public const int C_2808 = 2808; // 跨服伤害排行数据返回

		public const int C_2809 = 2809; // 拿取三个世界boss死亡次数请求

		public const int C_2810 = 2810; // 公共boss死亡次数返回

		public const int C_2811 = 2811; // 跨服组boss死亡次数返回

		public const int C_2812 = 2812; // 拿取助威总次数数据请求

		public const int C_2813 = 2813; // 助威总次数数据返回

		public const int C_2814 = 2814; // 击杀boss返回

		public const int C_2900 = 2900; // 拿去活动信息请求

		public const int C_2901 = 2901; // 活动信息返回

		public const int C_3000 = 3000; // 世界频道聊天请请求

		public const int C_3001 = 3001; // 世界频道聊天返回

		public const int C_3100 = 3100; // 宝宝请求

		public const int C_3101 = 3101; // 激活宠物 (升星     孵化成功     抽取宠物)

		public const int C_3102 = 3102; // 宝宝信息

		public const int C_3103 = 3103; // 宠物继承日志

		public const int C_3104 = 3104; // 宠物羁绊

		public const int C_3200 = 3200; // 好友推荐

		public const int C_3201 = 3201; // 好友推荐返回

		public const int C_3202 = 3202; // 添加送好友好感度列表

		public const int C_3203 = 3203; // 好友列表

		public const int C_3204 = 3204; // 赠送一次好感度

		public const int C_3205 = 3205; // 赠送一键好友好感度

		public const int C_3206 = 3206; // 主动推送列表返回

		public const int C_3300 = 3300; // 请求创建英雄部分信息

		public const int C_3301 = 3301; // 返回创建英雄部分信息

		public const int C_3302 = 3302; // 请求保存英雄

		public const int C_3303 = 3303; // 返回英雄是否成功创建

		public const int C_3304 = 3304; // 进入游戏

		public const int C_3305 = 3305; // 获取创建角色的字典

		public const int C_3400 = 3400; // 选美大赛请求数据

		public const int C_3401 = 3401; // 选美数据返回

		public const int C_3402 = 3402; // 查看选手请求信息

		public const int C_3403 = 3403; // 玩家投票

		public const int C_3404 = 3404; // 为选手投票

		public const int C_3405 = 3405; // 玩家许愿

		public const int C_3406 = 3406; // 玩家许愿返回

		public const int C_3500 = 3500; // 成就列表请求

		public const int C_3501 = 3501; // 领取成就

		public const int C_3502 = 3502; // 获取成就积分

		public const int C_3600 = 3600; // 五行化塔请求

		public const int C_3601 = 3601; // 载入五行塔

		public const int C_3602 = 3602; // 挑战五行塔

		public const int C_3603 = 3603; // 挑战五行塔返回

		public const int C_3604 = 3604; // 扫荡

		public const int C_3605 = 3605; // 重置五行塔

		public const int C_3606 = 3606; // 领取奖励

		/// <summary>
		/// Codes from 9800 up are system messages, such as time synchronisation, heartbeat,
		/// reconnection and cross-server links, rather than gameplay.
		/// </summary>
		public const int C_9800 = 9800; // 本服时间

		public const int C_9801 = 9801; // 本服时间

		public const int C_9802 = 9802; // 强制刷新副本

		public const int C_9900 = 9900; // 心跳

		public const int C_9901 = 9901; // 解析协议   断线重连

		public const int C_9902 = 9902; // 解析成功返回

		public const int C_9903 = 9903; // 连接跨服服务器

		public const int C_9904 = 9904; // 跨服服务器消息

		public const int C_9905 = 9905; // 发送分服服务器消息

		public const int C_9906 = 9906; // 断开所有跨服服务器

		public const int C_9907 = 9907; // 游客登录请求

		public const int C_9908 = 9908; // 游客登录返回

		public const int C_9909 = 9909; // 跨服务器连接成功

		public const int C_9910 = 9910; // 连接message login 服务器

		public const int C_9911 = 9911; // 连接消息登录服务器

		/// <summary>
		/// All members are constants, so instances carry no state.
		/// </summary>
		public Cmd ()
		{
		}
	}
}
