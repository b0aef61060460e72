/// <summary>
/// 服务器返回值格式
/// 
/// {"success":true,
///  "data":{ cmd:10000,
///            data:{} } //这是servlet返回给客户端的格式     
///           
/// }
/// </summary>
internal enum CMD
{

    /// <summary>
    /// LIVE and ERROR_CODE are the only codes below 10000; every other member lives in the 10000,
    /// 11000, 12000 or 14000 ranges.
    /// </summary>
    LIVE = 100,
    /// <summary>
    /// The reply format above carries cmd as a number, and 10000 there is this member, so a
    /// member's numeric value is what has to match the server; a name can change freely, a value
    /// cannot.
    /// </summary>
    RESOURCE_UPDATE = 10000,                            //请求资源更新   sn(int)  id(int)

    /// <summary>
    /// Closely tied requests take adjacent units, here 10010 and 10011, while separate features
    /// mostly step by ten, as the 10020 request below shows.
    /// </summary>
    GET_AREA_LIST = 10010,                              //请求服务器列表
    CREATE_NICK = 10011,                                //请求分配昵称

    GET_GAME_SERVER = 10020,                            //请求游戏服务器地址

    LOGIN = 10021,                                      //请求登陆游戏   
    MODIFY_PASSWORD = 10023,                            //请求修改密码   

    ENTER_GAME = 10027,                                 //请求进入游戏
    SIGN_IN = 10028,                                    //签到

    /// <summary>
    /// Every member has an explicit number except GUIDE_UPDATE, so reordering lines changes no
    /// value; this run from 10030 to 10050 is contiguous and has no spare slot inside it.
    /// </summary>
    GET_PLAYER_INFO = 10030,                            //请求角色信息
    GET_FOLLOWER_INFO = 10031,                          //请求角色跟随者信息
    GET_EQUIP_INFO = 10032,                             //请求角色装备信息
    GET_SKILL_INFO = 10033,                             //请求角色技能信息
    GET_TOGGLE_INFO = 10034,                            //请求角色切磋信息
    GET_BAG_INFO = 10035,                               //请求背包信息
    GET_MAP_INFO = 10036,                               //请求获取章节信息
    GET_RESIDUE_CHAPTER_INFO = 10037,                   //请求角色残余章节信息
    GET_BROKEN_ARRAY_INFO = 10038,                      //请求角色破阵信息
    GET_SWORD_FIGHTING_INFO = 10039,                    //请求剑冢信息
    GET_SLAVE_INFO = 10040,                             //请求奴隶信息
    GET_TREASURE_HUNT_INFO = 10041,                     //请求寻宝信息
    GET_SHOP_PROPS_INFO = 10042,                        //请求角色商店道具信息
    GET_SHOP_RECRUIT_INFO = 10043,                      //请求商店招募信息
    GET_SOCIETY_INFO = 10044,                           //请求角色社交信息
    GET_PLAYER_LIST = 10045,                            //请求角色玩家信息
    GET_LETTERS_INFO = 10046,                           //请求角色信件信息
    GET_AUCTION_INFO = 10047,                           //请求角色拍卖行信息
    GET_SELF_AUCTION_INFO = 10048,                      //请求角色拍卖行的个人信息
    AUCTION_FINISH_TIME = 10049,                        //请求拍卖行结束时间
    FOLLOWER_LEAP = 10050,
    /// <summary>
    /// The 14000 range starts here but is listed out of order, with 14059 before 14000, and its
    /// members are scattered through the rest of the enum. C# accepts two members with the same
    /// value without complaint, so check the whole list, not just nearby lines, before choosing a
    /// new number.
    /// </summary>
    GET_RECHARGE_INFO = 14059,                          //请求充值信息
    GET_OPEN_SERVER_REWARD = 14103,                     //请求当前开服奖励列表
    OPEN_SERVER_REWARD = 14104,                         //请求领取开服奖励

    /// <summary>
    /// Declared between 14104 and 14000; the listing order carries no meaning, only the assigned
    /// numbers do.
    /// </summary>
    PLAYER_WORTH_RANK = 14078,                          //请求角色战力排行榜数据
    RECHARGEBYOTHERPLATFORM = 14000,                    //其他平台充值
    RECHARGE = 14029,                                   //神的充值
    VIP_INFO = 14002,                                   //vip信息
    DAY_UDATE_PLAYER = 14003,                           //每日刷新玩家信息
    NOTICE_INFO = 14004,                                //公告信息
    GET_POWER_INFO = 14007,
    REFRESH_SLAVE_REWARD = 14009,
    BEGIN_WISH = 14010,
    SLAVE_REWARD = 14011,
    RELEASE_SLAVE = 14012,
    /// <summary>
    /// 14015, 14017, 14018 and then 14016 show that declaration order does not follow value order
    /// even within one feature.
    /// </summary>
    OBTAIN_FORMATION_FOLLOWER_INFO = 14015,
    OBTAIN_FOLLOWER_INFO = 14017,
    OBTAIN_SOUL_INFO = 14018,
    FOLLOWER_ADVANCED = 14016,
    GET_CARTOONBATTLE = 14019,
    GET_WEAPON_INFO = 14023,
    GET_CLOTHES_INFO = 14024,
    GET_BELT_INFO = 14025,
    GET_ORNAMENT_INFO = 14026,
    GET_MATERIAL_INFO = 14027,
    GET_EQUIP_COUNT = 14031,
    GET_SKILL_COUNT = 14032,
    RECORD_PAY_SUCCESS = 14033,
    /// <summary>
    /// The pool group is declared as 14037, 14040, 14039, 14038, which after the first entry is the
    /// reverse of its numbering.
    /// </summary>
    GET_POOL_INFO = 14037,
    UPDATE_POOL_EVENT = 14040,
    POOL_SING = 14039,
    GET_POOL_RANK = 14038,
    /// <summary>
    /// 14028 and 14030 bracket RECHARGE at 14029, declared further up, so this stretch of numbers
    /// is shared by unrelated features.
    /// </summary>
    GET_EXTRA_ARRAY = 14028,
    UPDATE_EXTRA_ARRAY = 14030,
    /// <summary>
    /// The suppress codes run 14041 to 14047 without gaps, but 14047 is declared after the dragon
    /// area entries, which sit back at 14020 to 14022.
    /// </summary>
    GET_SUPPRESS_REWARD_INFO = 14041,                   //获取镇压活动奖励信息
    GET_SUPPRESS_INFO = 14042,                          //获取镇压活动信息
    GET_SUPPRESS_RANKLIST = 14043,                      //获取镇压活动排行榜信息
    SUPPRESS_BATTLE = 14044,                            //镇压战斗
    GET_SUPPRESS_VIEW_FORMATION = 14045,                //获取镇压活动查看阵型

    GET_SUPPRESS_BATTLE_RESULT = 14046,                 //获取镇压战斗结果
    GET_DRAGON_AREA_INFO = 14020,
    GET_DRAGON_AREA_PLAYER_INFO = 14021,
    OCCUPY_DRAGON_AREA = 14022,
    SUPPRESS_COUNT_DOWN = 14047,
    /// <summary>
    /// 14048 follows straight on from SUPPRESS_COUNT_DOWN at 14047, even though its name belongs
    /// with the dragon area group.
    /// </summary>
    GIVE_UP_DRAGON_AREA = 14048,

    /// <summary>
    /// This returns to the 10000 range: follower requests cover 10060 to 10102, with CULTIVATE_INFO
    /// at 10075, and RECRUIT_SERIES_FOLLOWERS takes 14013 from the other range.
    /// </summary>
    FOLLOWER_RECRUIT = 10060,                           //请求随机招募门客
    FOLLOWER_SHOP_RECRUIT = 10061,                      //请求购物招募门客
    RECRUIT_SERIES_FOLLOWERS = 14013,                   //请求招募武侠
    FOLLOWER_INHERIT = 10070,                           //请求门客传功
    FOLLOWER_CULTIVATE = 10080,                         //请求门客培养
    CULTIVATE_INFO = 10075,
    FOLLOWER_CULTIVATE_ACCEPT = 10081,                  //请求接受门客培养结果
    FOLLOWER_EXCHANGE = 10090,                          //请求替换门客位置
    FOLLOWER_REPLACE = 10100,                           //请求替换门客上阵阵型
    FOLLOWER_CHANGE_EQUIP = 10101,                      //请求门客更换装备
    FOLLOWER_CHANGE_SKILL = 10102,                      //请求门客更换技能
    /// <summary>
    /// Equipment requests step by ten from 10110 to 10160, then single steps 10161 to 10163 cover
    /// the auction, glory and paper sale requests.
    /// </summary>
    EQUIP_ENHANCE = 10110,                              //请求装备强化
    EQUIP_INLAY = 10120,                                //请求装备镶嵌
    EQUIP_REMOVE_GEM = 10130,                           //请求装备取出宝石
    EQUIP_TRANSFORM = 10140,                            //请求装备分解
    EQUIP_MAKE = 10150,                                 //请求合成装备
    EQUIP_SALE = 10160,                                 //请求分解装备
    AUCTION = 10161,                                    //请求拍卖
    GLORY_EXCHANGE = 10162,                             //请求荣耀兑换
    PAPER_SALE = 10163,                                 //请求图纸快速出售
    SKILL_AWAKEN = 10170,                               //请求剑匣五遁技能
    SELF_SKILL_AWAKEN = 10171,                          //请求门客自己本身技能
    UNIQUE_SKILL_UP = 10180,                            //请求剑匣六艺技能
    TOGGLE_RUSH = 10190,                                //请求切磋求败
    REPEATED_TOGGLE_RUSH = 10191,                       //请求重复切磋求败
    BROKEN_ARRAY_REFRESH = 10200,                       //请求破阵刷新队列
    BROKEN_ARRAY_RUSH = 10210,                          //请求破阵获取英雄ID
    /// <summary>
    /// The boss group spans 10220 to 10254, but several of its values (10221, 10231, 10241, 10254)
    /// are declared further down. The 10225 to 10229 codes at the end of the enum also fall inside
    /// this span.
    /// </summary>
    BOSS_BATTLE = 10220,                                //请求Boss战斗
    ENTER_BOSSGAME = 10222,                             //请求进入BOSS服务器

    BOSS_RUSH = 10230,                                  //请求击败Boss
    BOSS_STRONG_REBIRTH = 10240,                        //请求战胜最强Boss获取武将
    BOSS_REBIRTH = 10250,                               //请求战胜Boss获取武将
    BOSS_CASE = 10251,                                  //Boss召唤
    BOSS_OVER = 10252,                                  //BOSS活动结束

    BEAT_BOSS_VIEW = 10253,                             //战胜boss查看

    ENTER_BATTLE_FIELD = 10221,                         //进入战场score
    BEAT_BOSS_BRODCAST = 10231,                         //击败boss广播
    BEAT_BOSS_TOP_BROADCAST = 10241,                    //击败最强boss广播
    BOSS_TIME_OVER = 10254,                             //boss超时请求

    /// <summary>
    /// 10255 and 10256 are declared after 10270, yet numerically they sit just past BOSS_TIME_OVER
    /// at 10254.
    /// </summary>
    RESIDUE_CHAPTER_RUSH = 10260,                       //请求残余章节挑战
    RESIDUE_CHAPTER_TRANSFORM = 10270,                  //请求解散残余章节武将
    RESIDUE_CHAPTER_REFRESH = 10255,
    GET_CHAPTER_FIGHT_INFO = 10256,
    SWORD_FIGHTING_RUSH = 10280,                        //请求剑冢挑战
    /// <summary>
    /// 10293 is declared before 10290 to 10292; taken together, the sword codes still occupy 10280
    /// to 10293.
    /// </summary>
    GET_EXTRA_SWORD_TIMES = 10293,                      //挑战获取额外次数
    SWORD_FIGHTING_GET = 10290,                         //获取剑冢操戈战胜奖励
    SWORD_FIGHTING_VIEW = 10291,                        //请求查看剑冢排名玩家信息
    SWORD_INFO_VIEW = 10292,                            //剑冢获胜留言
    GET_CHAPTER_FORCE = 10300,                          //请求章节战斗力
    GET_FORCE = 10301,                                  //请求提升战斗力
    GET_FORCE_INFO = 10302,                             //请求背包信息
    /// <summary>
    /// Hunting uses 10310, 10311, 10320, 10321 and 10330: a ten-step base, with one extra unit for
    /// a companion request.
    /// </summary>
    HUNT_SLAVE_REFRESH = 10310,                         //请求刷新狩猎奴隶列表
    HUNT_SLAVE_JUDGE = 10311,                           //请求狩猎奴隶判断
    HUNT_SLAVE_RUSH = 10320,                            //请求击败奴隶
    RESIST_SLAVE_RHSH = 10321,                          //请求派兵抵击击败奴隶
    HUNT_SLAVE_GET = 10330,                             //请求打败奴隶获取武将
    TREASURE_HUNT_RUN = 10340,                          //请求寻宝
    INVITE = 10350,                                     //请求邀请玩家结交     
    /// <summary>
    /// PAY and SHOP_BUY sit five apart, at 10360 and 10365, between the ten-step codes around them.
    /// </summary>
    PAY = 10360,                                        //请求生成充值订单
    SHOP_BUY = 10365,                                   //请求购物商店购买
    ENERGY_BUY = 10370,                                 //请求购买体力
    LETTER_RUSH = 10380,                                //请求接信
    LETTER_GET = 10390,                                 //请求领取信件金币
    LETTER_REFUSE_INVITE = 10400,                       //请求拒绝结交信件
    LETTER_AGREE_INVITE = 10410,                        //请求同意结交信件
    SOCIETY_ADD_FRIEND = 10420,                         //请求结交好友     
    SOCIETY_LEAVE_WORD = 10430,                         //请求留名
    SOCIETY_RUSH = 10440,                               //请求去除留名
    SOCIETY_FOCUS = 10450,                              //请求重点关注建立密友
    SOCIETY_VIEW = 10451,                               //查看玩家信息
    TALK = 10460,                                       //请求聊天
    BUG_SUBMIT = 10470,                                 //BUG提交
    CD_KEY_EXCHANGE = 10480,                            //请求CD-KEY兑换道具
    VIP_GET = 10490,                                    //请求获取vip等级奖励
    USE_PROP = 10491,                                   //道具使用
    /// <summary>
    /// OPEN_BOX_SERIES takes 14014, directly after RECRUIT_SERIES_FOLLOWERS at 14013, though it is
    /// declared among the 10490s.
    /// </summary>
    OPEN_BOX_SERIES = 14014,                            //请求一键开宝箱
    /// <summary>
    /// The push messages below mostly come in add, delete and update triples ten apart, such as
    /// 10540, 10550 and 10560 for followers; fragments and patterns use single steps from 10591 to
    /// 10596 instead.
    /// </summary>
    EVENT_UPDATE_USER_INFO = 10500,                     //推送用户数据更新
    EVENT_ADD_SOUL = 10510,                             //推送武魂添加消息
    EVENT_DEL_SOUL = 10520,                             //推送武魂删除消息
    EVENT_UPDATE_SOUL = 10530,                          //推送武魂更新消息

    EVENT_ADD_FOLLOWER = 10540,                         //推送门客添加消息

    EVENT_DEL_FOLLOWER = 10550,                         //推送门客删除消息

    EVENT_UPDATE_FOLLOWER = 10560,                      //推送门客更新消息

    EVENT_ADD_EQUIP = 10570,                            //推送装备增装消息
    EVENT_DEL_EQUIP = 10580,                            //推送装备删除消息
    EVENT_UPDATE_EQUIP = 10590,                         //推送装备更新消息
    EVENT_ADD_MATERIAL = 10591,                         //推送碎片增加消息
    EVENT_DEL_MATERIAL = 10592,                         //推送碎片删除消息
    EVENT_UPDATE_MATERIAL = 10593,                      //推送碎片更新消息
    EVENT_ADD_PATTERN = 10594,                          //推送图纸增加消息
    EVENT_UPDATE_PATTERN = 10596,                       //推送图更新消息
    /// <summary>
    /// EVENT_EQUIP_FLYUP takes 10595, between the pattern codes 10594 and 10596, so that run of
    /// single units has no gap.
    /// </summary>
    EVENT_EQUIP_FLYUP = 10595,                          //推送装备飞升消息

    EVENT_ADD_SKILL = 10600,                            //推送技能增加消息
    EVENT_DEL_SKILL = 10610,                            //推送技能删除消息
    EVENT_UPDATE_SKILL = 10620,                         //推送技能更新消息

    EVENT_ADD_PROP = 10630,                             //推送道具增加消息
    EVENT_DEL_PROP = 10640,                             //推送道具删除消息
    EVENT_UPDATE_PROP = 10650,                          //推送道具更新消息


    EVENT_ADD_AUCTION = 10660,                          //推送拍卖添加消息
    EVENT_DEL_AUCTION = 10670,                          //推送拍卖删除消息
    EVENT_UPDATE_AUCTION = 10680,                       //推送拍卖更新消息
    /// <summary>
    /// GET_AUCTION_RECORD sits at 10681, one above the auction update push, inside the block of
    /// EVENT_ codes.
    /// </summary>
    GET_AUCTION_RECORD = 10681,                         //请求拍卖记录

    EVENT_ADD_RESIDUE = 10690,                          //推送残余章节添加消息
    EVENT_DEL_RESIDUE = 10700,                          //推送残余章节删除消息
    EVENT_UPDATE_RESIDUE = 10710,                       //推送残余章节更新消息
    /// <summary>
    /// 10820 is grouped with the residue pushes, but numerically it comes after EVENT_BATTLE_RESULT
    /// at 10810.
    /// </summary>
    EVENT_RESIDUE_CHAPTER_UPDATE = 10820,               //残余章节推送

    EVENT_ADD_MAN = 10720,                              //推送结交信件消息
    EVENT_DEL_MAN = 10730,                              //推送删除信件消息
    /// <summary>
    /// 10731 and 10732 fill units between the delete and update letter codes at 10730 and 10740.
    /// </summary>
    EVENT_INVITE_FRIEND = 10731,                        //新的好友邀请推送
    EVENT_RECIVE_WORD = 10732,                          //好友接信信息回馈
    EVENT_UPDATE_MAN = 10740,                           //推送信件更新消息

    EVENT_ADD_LETTER = 10750,                           //推送结信信件消息
    EVENT_UPDATE_LETTER = 10760,                        //推送结信信件更新消息

    /// <summary>
    /// EVENT_BATTLE is 11000 while its result push is 10810, so the two battle codes are far apart.
    /// </summary>
    EVENT_BATTLE = 11000,                               //推送战斗信息
    EVENT_BATTLE_RESULT = 10810,                        //推送战斗结果消息

    EVENT_ADD_UNIQUE_SKILL = 10780,                     //推送六艺技能
    EVENT_DEL_UNIQUE_SKILL = 10790,                     //删除六艺技能
    EVENT_UPDATE_TOGGLE = 10800,                        //推送切磋求败数据更新

    /// <summary>
    /// 404 is the same number as the HTTP not-found status, but here it is only this enum's cmd
    /// value for an error reply.
    /// </summary>
    ERROR_CODE = 404,                                   //错误码
    /// <summary>
    /// DeleteSocial breaks the upper-case naming, but as with the rest, its value 10910 is what the
    /// protocol compares.
    /// </summary>
    DeleteSocial = 10910,                               //请求删除好友
    /// <summary>
    /// 10830 to 10850 continue the push numbering after 10820.
    /// </summary>
    EVENT_SLAVE_INFO_UPDATE = 10830,                    //更新狩猎队伍数据
    EVENT_HUNT_SLAVE_UPDATE = 10840,                    //推送狩猎武将结果
    EVENT_CHATMESSAGE_UPDATE = 10850,                   //推送世界聊天信息


    NEWER_GUIDE = 11100,                                //请求引导
    /// <summary>
    /// GUIDE_UPDATE has no explicit value, so it becomes 11101, one more than NEWER_GUIDE; changing
    /// NEWER_GUIDE would move it too.
    /// </summary>
    GUIDE_UPDATE,                                       //更新引导
    GET_FORTUNE_INFO = 11110,                           //请求天赋天机技能
    GET_FORTUNE = 11120,                                //请求死亡重生
    EVENT_TIME_REFRESH = 11130,                         //请求更新红点数量
    REGISTER_NICKNAME = 11140,                          //请求改名
    OBTAIN_FOLLOWER = 11150,                            //请求切换门客
    EVENT_UPDATE_SWORD_INFO = 11170,                    //更新切磋消息

    /// <summary>
    /// The 12000 run is contiguous from 12000 to 12009 and mixes chat codes with EVENT_LEVEL_UP and
    /// the luck draw pair.
    /// </summary>
    ENTER_CHAT_SERVICE = 12000,
    REQUEST_HORN = 12001,
    MESSAGE_BROADCAST = 12002,
    CHECK_HORN = 12003,
    EXIT_CHAT = 12004,
    CHAT_CONTENT = 12005,
    CONNECT_CHAT_SERVER = 12006,
    EVENT_LEVEL_UP = 12007,
    GET_LUCK_DROW_INFO = 12008,
    LUCK_DROW = 12009,
    /// <summary>
    /// 12100 and then 12110 to 12112 open new decades after the chat run.
    /// </summary>
    ADVENTURE_TYPE = 12100,
    GET_BROKEN_PREPARE_INFO = 12110,
    GET_QUIT_BROKEN_ARRAY_INFO = 12111,
    GET_DESTROY_BROKEN_ARRAY_BRICK_INFO = 12112,

    /// <summary>
    /// Shop and exchange codes 14054 to 14058 are followed by RENAME at 14060; 14059 is
    /// GET_RECHARGE_INFO, declared near the top.
    /// </summary>
    GET_SHOP_LIST = 14054,                              //请求兵器商店列表
    REFRESH_SHOP_LIST = 14056,                          //请求刷新兵器店
    EXCHANGE_ITEM = 14057,                              //请求兑换物品
    EXCHANGE_EVENT = 14058,                             //请求兑换事件

    RENAME = 14060,                                     //修改角色名


    OBTAIN_PLATFORM_NAME = 14061,                       //请求第三方平台名字
    CHANGE_FOLLOWER = 14062,                            //更换门客脱下装备


    CHANGE_EQUIP = 14063,                               //更换门客装备     

    /// <summary>
    /// 14035 and the toggle timer codes from 14049 to 14053 are declared out of order.
    /// </summary>
    DROP_FOLLOWER = 14035,                              //放生门客

    REFRESH_TOGGLE_TIME = 14051,                        //需要刷新切磋求败的倒计时时间

    SALE_SOUL = 14053,                                  //武魂快速出售

    CLEAR_TOGGLE_TIME = 14049,                          //请求清空切磋求败的CD时间(军功丹)

    GET_TOGGLE_COLD_DOWN_TIME = 14050,                  //请求获取切磋求败CD时间

    /// <summary>
    /// 14093 to 14096 run consecutively. The position codes after them jump back to 14068, then to
    /// 14100 to 14102, next to the open-server codes 14103 and 14104 declared at the top.
    /// </summary>
    GET_OFFICER_INFO = 14093,
    FORCE_BATTLE = 14094,
    START_BATTLE = 14095,
    BATTLE_LIST = 14096,

    GET_POSITION_INFO = 14068,                          //请求官位信息

    POSITION_FIGHT = 14100,                             //挑战官职

    GET_POSITION_REWARD = 14101,                        //领取官位奖励

    POSITION_REWARD_VIEW = 14102,                       //查看官位战报

    /// <summary>
    /// 14107 and 14108 follow the open-server pair at 14103 and 14104.
    /// </summary>
    GET_DAY_SIGN_INFO = 14107,                          //查看登录签到信息

    GET_DAY_SIGN_REWARD = 14108,                        //签到领取奖励

    /// <summary>
    /// 11200, 11210 and 11220 step by ten after the 11100 guide block.
    /// </summary>
    ENFORCE_OFFLINE = 11200,                            //强制下线协议

    GET_LEVEL_AWARE_INFO = 11210,                       //请求等级感知信息

    GET_LEVEL_AWARD = 11220,                            //领取等级感知

    /// <summary>
    /// 10225 to 10229 fall inside the boss span 10220 to 10254, between ENTER_BOSSGAME at 10222 and
    /// BOSS_RUSH at 10230.
    /// </summary>
    REBATE_IS_OPEN = 10225,                             //返利是否开启

    GET_REBATE_INFO = 10226,                            //获取返利信息

    GET_REBATE = 10227,                                 //领取返利

    RECONNECT = 10228,                                  //重连

    PREVIEW_BOX = 10229,                                //预览宝箱内容
}
