/*
 * Keeps property values in a dictionary keyed by the member name taken from a lambda such as () =>
 * Name. It raises PropertyChanged on every Set, even when the value is unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace JALLATIX.CU.Common.ViewModel
{
    /// <summary>
    /// 视图模型基类：按属性表达式存取属性值并通知界面
    /// </summary>
    public class IVSViewModelBase : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected T Get<T>(Expression<Func<T>> property)
        {
            object value;
            // A property that was never set reads as default(T).
            return values.TryGetValue(NameOf(property), out value) ? (T)value : default(T);
        }

        protected void Set<T>(Expression<Func<T>> property, T value)
        {
            string name = NameOf(property);
            values[name] = value;
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        private static string NameOf<T>(Expression<Func<T>> property)
        {
            // The lambda body must be a plain member access; any other body makes this cast throw.
            return ((MemberExpression)property.Body).Member.Name;
        }
    }
}
