namespace ObdeTec
{
    /// <summary>
    /// App类型
    /// </summary>
    public enum AppType : int
    {
        #region Android 安卓平台

        /// <summary>
        /// Android 平台
        /// </summary>
        Android = 0,

        #endregion iOS 苹果平台

        /// <summary>
        /// ios 平台
        /// </summary>
        IOS = 1
    }

    /// <summary>
    /// 汽车当前状态
    /// </summary>
    public enum CarState : int
    {
        #region -普通-

        /// <summary>
        /// 普通
        /// </summary>
        Normal = 0,

        #endregion -普通-

        #region -掉线-

        /// <summary>
        /// 掉线
        /// </summary>
        Outage = 1,

        #endregion -掉线-

        #region -维修中-

        /// <summary>
        /// 维修中
        /// </summary>
        Repair = 2,

        #endregion -维修中-

        #region -紧急状态-

        /// <summary>
        /// 紧急状态
        /// </summary>
        Urgency = 3,

        #endregion -紧急状态-

        #region -租赁中-

        /// <summary>
        /// 租赁中
        /// </summary>
        Lease = 4,

        #endregion --租赁中-

        #region --转运中-

        /// <summary>
        /// 转运中
        /// </summary>
        transfer = 5
        #endregion --转运中-
    }

    /// <summary>
    /// 汽车充电状态
    /// </summary>
    public enum ChargeState : int
    {
        #region -未充电-

        /// <summary>
        /// 未充电
        /// </summary>
        Uncharged = 0,

        #endregion -未充电-

        #region -正在充电-

        /// <summary>
        /// 正在充电
        /// </summary>
        InCharge = 1,

        #endregion -正在充电-
    }

    /// <summary>
    /// 保证金退款状态
    /// </summary>
    public enum DepositRefundStatus : int
    {
        #region -待处理-

        /// <summary>
        /// 待处理
        /// </summary>
        Pending = 0,

        #endregion -待处理-

        #region -已取消-

        /// <summary>
        /// 已取消
        /// </summary>
        Cancel = 1,

        #endregion -已取消-

        #region -审核中-

        /// <summary>
        /// 审核中
        /// </summary>
        Verification = 2,

        #endregion -审核中-

        #region -处理中-

        /// <summary>
        /// 处理中
        /// </summary>
        Processing = 3,

        #endregion -处理中-

        #region -确认中-

        /// <summary>
        /// 确认中
        /// </summary>
        Confirming = 4,

        #endregion -确认中-

        #region -完成-

        /// <summary>
        /// 完成
        /// </summary>
        Completed = 5,

        #endregion -完成-

        #region -失败-

        /// <summary>
        /// 失败
        /// </summary>
        Failed = 6,

        #endregion -失败-

        #region -部分支付-

        /// <summary>
        /// 部分支付
        /// </summary>
        PartPayment = 7,

        #endregion -部分支付-

        #region -异常-

        /// <summary>
        /// 异常
        /// </summary>
        Abnormal = 8
        #endregion -异常-
    }

    /// <summary>
    /// 保证金退款类型
    /// </summary>
    public enum DepositRefundType : int
    {
        #region -用户余额-

        /// <summary>
        /// 用户余额
        /// </summary>
        Nanhupay = 0,

        #endregion -用户余额-

        #region -设备处理-

        /// <summary>
        /// 设备处理
        /// </summary>
        Car = 1,

        #endregion -设备处理-

        #region -支付宝-

        /// <summary>
        /// 支付宝
        /// </summary>
        Alipay = 2,

        #endregion -支付宝-

        #region -微信-

        /// <summary>
        /// 微信
        /// </summary>
        Wechatpay = 3
        #endregion -微信-
    }

    /// <summary>
    /// 违章处理状态
    /// </summary>
    public enum EndorsementHandleStatus : int
    {
        #region -待处理-

        /// <summary>
        /// 待处理
        /// </summary>
        Pending = 0,

        #endregion -待处理-

        #region -处理中-

        /// <summary>
        /// 处理中
        /// </summary>
        Processing = 1,

        #endregion -处理中-

        #region -审核中-

        /// <summary>
        /// 审核中
        /// </summary>
        Audited = 2,

        #endregion -审核中-

        #region -拒绝-

        /// <summary>
        /// 拒绝
        /// </summary>
        Rejected = 3,

        #endregion -拒绝-

        #region -已完成-

        /// <summary>
        /// 已完成
        /// </summary>
        Completed = 4
        #endregion -已完成-
    }

    /// <summary>
    /// 违章处理类型
    /// </summary>
    public enum EndorsementHandleType : int
    {
        #region -无-

        /// <summary>
        /// 无
        /// </summary>
        None = 0,

        #endregion -无-

        #region -手动-

        /// <summary>
        /// 手动
        /// </summary>
        Manually = 1,

        #endregion -手动-

        #region -代理-

        /// <summary>
        /// 代理
        /// </summary>
        Agent = 2
        #endregion -代理-
    }
    /// <summary>
    /// 设备类型
    /// </summary>
    public enum EquipType : int
    {
        /// <summary>
        /// Numbering starts at 1, so default(EquipType), which is 0, is not a named member. An
        /// unset value can be told apart from a real device type.
        /// </summary>
        WeiZuChe = 1,
        BaoJia = 2,
        Syh = 3
    }
    /// <summary>
    /// 驾驶证认证审核状态
    /// </summary>
    public enum LicenceAuditStatus : int
    {
        #region -待审核-

        /// <summary>
        /// 待审核
        /// </summary>
        Toaudit = 0,
        #endregion -待审核-

        #region -未通过-

        /// <summary>
        /// 未通过
        /// </summary>
        NoPass = 1,
        #endregion -未通过-

        #region -审核通过-

        /// <summary>
        /// 审核通过
        /// </summary>
        IsPass = 2
        #endregion -审核通过-
    }

    /// <summary>
    /// 驾驶证认证类型
    /// </summary>
    public enum LicenceType : int
    {
        #region -C1-

        /// <summary>
        /// C1
        /// </summary>
        C1 = 0,
        #endregion -C1-

        #region -C2-

        /// <summary>
        /// C2
        /// </summary>
        C2 = 2,
        #endregion -C2-

        #region -B1-

        /// <summary>
        /// B1
        /// </summary>
        B1 = 3,
        #endregion -B1-

        #region -B2-

        /// <summary>
        /// B2
        /// </summary>
        B2 = 4,
        #endregion -B2-

        #region -A1-

        /// <summary>
        /// A1
        /// </summary>
        A1 = 5,
        #endregion -A1-

        #region -A2-

        /// <summary>
        /// A2
        /// </summary>
        A2 = 6
        #endregion -A2-
    }

    /// <summary>
    /// 检修维护状态
    /// </summary>
    public enum MaintenanceStatus : int
    {
        /// <summary>
        ///未提交
        /// </summary>
        Uncommitted = 0,

        /// <summary>
        /// 已提交
        /// </summary>
        Committed = 1,

        /// <summary>
        /// 检修中
        /// </summary>
        Repairing = 2,

        /// <summary>
        /// 待确认
        /// </summary>
        Confirming = 3,

        /// <summary>
        /// 已拒绝
        /// </summary>
        Reject = 4,

        /// <summary>
        /// 已完成
        /// </summary>
        Completed=5
    }

    /// <summary>
    /// 会员状态
    /// </summary>
    public enum MemberState : int
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 禁用
        /// </summary>
        Forbid = 2,
        #region -保证金冻结-

        /// <summary>
        /// 保证金冻结
        /// </summary>
        DepositFrozen = 3
        #endregion -保证金冻结-
    }

    /// <summary>
    /// 订单状态
    /// </summary>
    public enum OrderStatus : int
    {
        #region -草稿-

        /// <summary>
        /// 草稿
        /// </summary>
        Original = 0,

        #endregion -草稿-

        #region -预约成功-

        /// <summary>
        /// 预约成功
        /// </summary>
        PreOrder = 1,

        #endregion -预约成功-

        #region -服务中-

        /// <summary>
        /// 服务中
        /// </summary>
        InService = 2,

        #endregion -服务中-

        #region -还车中-

        /// <summary>
        /// 还车中
        /// </summary>
        InReturn = 4,

        #endregion -还车中-

        #region -支付中-

        /// <summary>
        /// 支付中
        /// </summary>
        InPayment = 5,

        #endregion -支付中-

        #region -已完成-

        /// <summary>
        /// 已完成
        /// </summary>
        Completed = 6,

        #endregion -已完成-

        #region -已取消-

        /// <summary>
        /// 已取消
        /// </summary>
        Canceled = 7
        #endregion -已取消-
    }

    /// <summary>
    /// 订单类型
    /// </summary>
    public enum OrderType : int
    {
        #region -及时用车-

        /// <summary>
        /// 及时用车
        /// </summary>
        Realtime = 0,

        #endregion -及时用车-

        #region -预约用车-

        /// <summary>
        /// 预约用车
        /// </summary>
        Daily = 1
        #endregion -预约用车-
    }

    /// <summary>
    /// 出险车记录状态
    /// </summary>
    public enum Paystatus : int
    {
        #region -待处理-

        /// <summary>
        /// 待处理
        /// </summary>
        Pending = 0,

        #endregion -待处理-

        #region -处理中-

        /// <summary>
        /// 处理中
        /// </summary>
        Processing = 1,

        #endregion -处理中-

        #region -审核中-

        /// <summary>
        /// 审核中
        /// </summary>
        Audited = 2,

        #endregion -审核中-

        #region -拒绝-

        /// <summary>
        /// 拒绝
        /// </summary>
        Rejected = 3,

        #endregion -拒绝-

        #region -确认中-

        /// <summary>
        /// 确认中
        /// </summary>
        Completed = 4,

        #endregion -确认中-


        #region -异议超时-

        /// <summary>
        /// 异议超时
        /// </summary>
        Timeout = 5
        #endregion -异议超时-
    }

    /// <summary>
    /// Values are explicit (0 to 2). Keep them fixed if they are stored or sent to clients, because
    /// renaming a member is safe but renumbering is not.
    /// </summary>
    public enum Position : int
    {
        /// <summary>
        /// 0 is also default(Position), so an unset Position reads as clerk.
        /// </summary>
        clerk = 0,
        master = 1,
        manager = 2
    }

    /// <summary>
    /// 租赁方式(2.0)
    /// </summary>
    public enum RentalCarType : int
    {
        #region -套餐时长-

        /// <summary>
        /// 套餐时长
        /// </summary>
        PackTime = 0,

        #endregion -套餐时长-

        #region -套餐里程-

        /// <summary>
        /// 套餐里程
        /// </summary>
        PackCar = 1
        #endregion -套餐里程-
    }

    /// <summary>
    /// Audit is explicitly 1, so 0 (the default) matches no template. New members need explicit
    /// numbers that do not collide with existing ones.
    /// </summary>
    public enum TemplateTypes : int
    {
        /// <summary>
        /// 审核通知
        /// </summary>
        Audit = 1
    }

    /// <summary>
    /// 时间租赁类型
    /// </summary>
    public enum TimeSuitType : int
    {
        #region - 其他 -
        /// <summary>
        /// 其他
        /// </summary>
        PackTime = 0,
        #endregion


        /// <summary>
        /// 套餐时长(2.0)
        /// </summary>
        PackCar,

        #region - 自定义 -
        /// <summary>
        /// 自定义
        /// </summary>
        ManPackTime
        #endregion
    }

    /// <summary>
    /// 套餐时长单位
    /// </summary>
    public enum TimeUnit : int
    {
        #region -分钟-

        /// <summary>
        /// 分钟
        /// </summary>
        Minute = 1,

        #endregion -分钟-

        #region -小时-

        /// <summary>
        /// 小时
        /// </summary>
        Hour = 2,

        #endregion -小时-

        #region -天-

        /// <summary>
        /// 天
        /// </summary>
        Day = 3
        #endregion -天-
    }

    /// <summary>
    ///  交易来源
    /// </summary>
    public enum TransactionSource : int
    {
        #region -支付宝-

        /// <summary>
        /// 支付宝
        /// </summary>
        Alipay = 0,

        #endregion -支付宝-


        #region -微信支付-

        /// <summary>
        /// 微信支付
        /// </summary>
        Wechat = 1,

        #endregion -微信支付-


        #region -银联支付-

        /// <summary>
        /// 银联支付
        /// </summary>
        Unionpay = 2,

        #endregion -银联支付-


        #region -会员余额-

        /// <summary>
        /// 会员余额
        /// </summary>
        Balance = 3,

        #endregion -会员余额-


        #region -会员时间-

        /// <summary>
        /// 会员时间
        /// </summary>
        AvailableTime = 4,

        #endregion -会员时间-


        #region -会员保证金-

        /// <summary>
        /// 会员保证金
        /// </summary>
        Deposit = 5
        #endregion -会员保证金-
    }

    /// <summary>
    /// 交易状态
    /// </summary>
    public enum TransactionStatus : int
    {
        #region -预下单-

        /// <summary>
        /// 预下单
        /// </summary>
        PreOrdering = 0,

        #endregion -预下单-


        #region  -等待支付-

        /// <summary>
        /// 等待中
        /// </summary>
        Pending = 1,

        #endregion -等待支付-

        #region -交易取消-

        /// <summary>
        /// 交易取消
        /// </summary>
        Canceled = 2,

        #endregion -交易取消-


        #region -交易完成-

        /// <summary>
        /// 交易完成
        /// </summary>
        Completed = 3,

        #endregion -交易完成-


        #region -退款中-

        /// <summary>
        /// 退款中
        /// </summary>
        Refunding = 4,

        #endregion -退款中-


        #region -已退款-

        /// <summary>
        /// 已退款
        /// </summary>
        Refunded = 5
        #endregion -已退款-
    }

    /// <summary>
    /// 交易类型
    /// </summary>
    public enum TransactionType : int
    {
        #region -汽车保证金-

        /// <summary>
        /// 汽车保证金
        /// </summary>
        CarDeposit = 0,

        #endregion -汽车保证金-


        #region -行驶费用-

        /// <summary>
        /// 行驶费用
        /// </summary>
        CarBill = 1,

        #endregion -行驶费用-


        #region -违章扣费-

        /// <summary>
        /// 违章扣费
        /// </summary>
        CarEndorsement = 2,

        #endregion -违章扣费-


        #region -会员余额充值-

        /// <summary>
        /// 会员余额充值
        /// </summary>
        MemberRecharge = 3,

        #endregion -会员余额充值-


        #region -余额充值-

        /// <summary>
        /// 余额充值
        /// </summary>
        UserRecharge = 4,

        #endregion -余额充值-


        #region -余额支付-

        /// <summary>
        /// 余额支付
        /// </summary>
        UserBalance = 5,

        #endregion -余额支付-

        #region -保证金充值-

        /// <summary>
        /// 保证金充值
        /// </summary>
        DepositRechargeMember = 6
        #endregion -保证金充值-
    }

    /// <summary>
    /// 汽车状态信息 个人 当前用户汽车状态(2.0)
    /// </summary>
    public enum UserCarState : int
    {
        #region -订单超时，等待快递人员归还-

        /// <summary>
        /// 订单超时，等待快递人员归还
        /// </summary>
        state = 0,
        #endregion -订单超时，等待快递人员归还-

        #region - 员工预约-

        /// <summary>
        /// 员工预约
        /// </summary>
        state1,
        #endregion - 员工预约-

        #region - 员工取车中-

        /// <summary>
        /// 员工取车中
        /// </summary>
        state2
        #endregion - 员工取车中-
    }

    /// <summary>
    /// 验证类型，根据不同使用场景发送不同的验证码
    /// </summary>
    public enum VerifyType : int
    {
        /// <summary>
        /// 登录验证
        /// </summary>
        SignIn,//0
        /// <summary>
        /// 修改密码验证
        /// </summary>
        ModifyPwd,
        /// <summary>
        /// 修改手机验证
        /// </summary>
        ModifyPhone,
        /// <summary>
        /// 授权操作验证
        /// </summary>
         Authorization,
        /// <summary>
        /// 注销账户
        /// </summary>
         CancellationAccount,
        /// <summary>
        /// 注册
        /// </summary>
         Register
    }
}
