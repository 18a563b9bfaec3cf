/*
 * Loads sequences from PlanManagementBusiness into an observable collection of item view models
 * for list binding.
 */
using System.Collections.ObjectModel;
using JALLATIX.CU.CommonBusiness.Plan;
using JALLATIX.CU.Entity.Plan;

namespace JALLATIX.CU.Common.ViewModel.Plan
{
    /// <summary>
    /// 轮巡序列列表
    /// </summary>
    public class SequenceListBaseViewModel : IVSViewModelBase
    {
        private readonly PlanManagementBusiness PlanManagementBusiness = new PlanManagementBusiness();

        public ObservableCollection<SequenceItemViewModel> SequenceList { get; } = new ObservableCollection<SequenceItemViewModel>();

        /// <summary>
        /// 从平台加载轮巡序列
        /// </summary>
        public void LoadData()
        {
            // LoadData appends to the collection; calling it again adds every sequence again.
            foreach (SequenceEntity sequence in PlanManagementBusiness.GetSequenceList())
            {
                SequenceList.Add(new SequenceItemViewModel { Entity = sequence });
            }
        }
    }
}
