/*
 * Holds the plan-type choice for editing a camera's arming plan. It exposes the allowed types as
 * an EnumDataSource together with the currently selected type. The constructor selects
 * editPlanType unless it is PlanType.Unknown; in that case it falls back to planTypes[0], so an
 * empty list throws there.
 */
using JALLATIX.CU.Common.ViewModel;
using JALLATIX.CU.Entity.Enums;
using JALLATIX.EIVS.CoreService.Utils;
using JALLATIX.CU.Common;

using System.Collections.Generic;

namespace JALLATIX.CU.PlanManagement.ViewModel
{
    /// <summary>
    /// 摄像机视图模型
    /// </summary>
    public class CameraPlanViewModel : IVSViewModelBase
    {
        #region 构造

        /// <summary>
        /// Sets neither property, so both keep whatever the base Get returns for an unset value.
        /// </summary>
        public CameraPlanViewModel()
        {
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="isAddNewPlan">是否添加新布防计划</param>
        /// <param name="planTypes">摄像机布防计划类型列表</param>
        /// <param name="editPlanType">编辑的布防计划类型</param>
        public CameraPlanViewModel(bool isAddNewPlan, List<PlanType> planTypes, PlanType editPlanType)
        {
            //是否添加新的布防计划
            SelectedPlanType = PlanType.Unknown == editPlanType ? planTypes[0] : editPlanType;

            //布防计划类型来源
            PlanTypeSource = new EnumDataSource<PlanType>(planTypes, true);
        }

        #endregion 构造

        #region 界面属性

        /// <summary>
        /// 选择的布防计划类型
        /// </summary>
        public PlanType SelectedPlanType
        {
            // Stored and read through the base class's expression-keyed Get/Set rather than a
            // backing field.
            get { return this.Get(() => SelectedPlanType); }
            set { this.Set(() => SelectedPlanType, value); }
        }

        /// <summary>
        /// 布防计划类型来源
        /// </summary>
        public EnumDataSource<PlanType> PlanTypeSource
        {
            // Built from the planTypes list passed to the constructor, using the EnumDataSource
            // flag true.
            get { return this.Get(() => PlanTypeSource); }
            set { this.Set(() => PlanTypeSource, value); }
        }

        #endregion 界面属性
    }
}
