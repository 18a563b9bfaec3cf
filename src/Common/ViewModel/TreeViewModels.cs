/*
 * Holds the view models for the plan-management camera tree and for alarm-area and sequence rows.
 * PlanCameraTreeViewModel fills its TreeViewModel with one PlanCameraTreeItemViewModel per camera
 * returned by DeviceManageBusiness. Each item reads its display values straight from the wrapped
 * CameraEntity. Selection is not stored: SelectSingleItem only forwards the chosen item to
 * subscribers of SelectedSingleItemChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JALLATIX.CU.CommonBusiness.Device;
using JALLATIX.CU.Entity.DTO;
using JALLATIX.CU.Entity.Enums;
using JALLATIX.CU.Entity.FaultArea;
using JALLATIX.CU.Entity.Plan;

namespace JALLATIX.CU.Common.ViewModel
{
    /// <summary>
    /// 树节点基类
    /// </summary>
    public abstract class TreeItemBase : IVSViewModelBase
    {
    }

    /// <summary>
    /// Carries the newly selected item, which can be set only through the constructor.
    /// </summary>
    public class SelectionChangeEventArgs<T> : EventArgs
    {
        public SelectionChangeEventArgs(T newItem)
        {
            NewItem = newItem;
        }

        public T NewItem { get; private set; }
    }

    /// <summary>
    /// 树：节点和单选改变事件
    /// </summary>
    public class TreeViewModel : IVSViewModelBase
    {
        public ObservableCollection<TreeItemBase> Items { get; } = new ObservableCollection<TreeItemBase>();

        public event EventHandler<SelectionChangeEventArgs<TreeItemBase>> SelectedSingleItemChanged;

        /// <summary>
        /// Raises SelectedSingleItemChanged with this tree as sender. The null check skips the call
        /// when nobody has subscribed, and a null item is passed on as it is.
        /// </summary>
        public void SelectSingleItem(TreeItemBase item)
        {
            if (null != SelectedSingleItemChanged)
            {
                SelectedSingleItemChanged(this, new SelectionChangeEventArgs<TreeItemBase>(item));
            }
        }
    }

    /// <summary>
    /// 计划管理的摄像机树
    /// </summary>
    public class PlanCameraTreeViewModel : IVSViewModelBase
    {
        private readonly DeviceManageBusiness DeviceManageBusiness = new DeviceManageBusiness();

        public bool ShowCheckBox { get; set; }

        public TreeViewModel Tree { get; } = new TreeViewModel();

        /// <summary>
        /// 从平台加载摄像机
        /// </summary>
        public void LoadData()
        {
            // Items is not cleared first, so each call appends the whole camera list again.
            foreach (CameraEntity camera in DeviceManageBusiness.GetCameraList())
            {
                Tree.Items.Add(new PlanCameraTreeItemViewModel { Entity = camera });
            }
        }
    }

    /// <summary>
    /// 摄像机树节点
    /// </summary>
    public class PlanCameraTreeItemViewModel : TreeItemBase
    {
        public CameraEntity Entity { get; set; }

        /// <summary>
        /// These properties read Entity on every access, so Entity must be set before they are
        /// read.
        /// </summary>
        public string CameraCode { get { return Entity.CameraID; } }

        public string CameraName { get { return Entity.CameraName; } }

        public bool IsOnline { get { return Entity.IsOnline; } }

        public CameraType CameraType { get { return Entity.CameraType; } }

        public List<string> StreamList { get { return Entity.StreamList; } }
    }

    /// <summary>
    /// 报警区域行
    /// </summary>
    public class AlarmAreaItemViewModel
    {
        /// <summary>
        /// This row and SequenceItemViewModel do not derive from TreeItemBase, so they cannot be
        /// put into TreeViewModel.Items.
        /// </summary>
        public AlarmAreaEntity Entity { get; set; }
    }

    /// <summary>
    /// 轮巡序列行
    /// </summary>
    public class SequenceItemViewModel
    {
        public SequenceEntity Entity { get; set; }
    }
}
