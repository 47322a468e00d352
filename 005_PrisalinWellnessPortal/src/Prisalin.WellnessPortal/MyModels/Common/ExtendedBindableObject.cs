using System;
using System.Linq.Expressions;
using System.Reflection;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyModels.Common
{
    /// <summary>
    /// Extended Bindable Object with Extention to bind current object to UI 
    /// </summary>
    public abstract class ExtendedBindableObject : BindableObject
    {

        /// <summary>
        /// Extention Method which raise property change, so UI acknowledges the change
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="property"></param>
        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            // The name comes from the expression tree, so renaming a property keeps the
            // notification in step. For example, () => Value raises "Value".
            var name = GetMemberInfo(property).Name;
            OnPropertyChanged(name);
        }

        private MemberInfo GetMemberInfo(Expression expression)
        {
            MemberExpression memberExpression;

            LambdaExpression lambda = (LambdaExpression)expression;
            // A Convert node wraps the member access when the lambda's type differs from the
            // property's, such as a boxed value type. Any body other than a member access throws
            // InvalidCastException.
            if (lambda.Body is UnaryExpression)
            {
                UnaryExpression unaryExpression = (UnaryExpression)lambda.Body;
                memberExpression = (MemberExpression)unaryExpression.Operand;
            }
            else
            {
                memberExpression = (MemberExpression)lambda.Body;
            }

            return memberExpression.Member;
        }
    }
}
