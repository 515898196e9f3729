/*
 * Raises PropertyChanged from a lambda that names a property, such as () => this.Price.
 * ChangeAndNotify assigns and notifies only when the value differs. Notify reads the property name
 * and the owner object from the lambda, and that owner becomes the event's sender.
 */
namespace JalvaDor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq.Expressions;

    public static class PropertyChangedHelper
    {
        public static bool ChangeAndNotify<T>(this PropertyChangedEventHandler handler, ref T field, T value, Expression<Func<T>> memberExpression)
        {
            // Uses the default equality for T; when the values are equal, the field stays
            // unchanged, no event fires and the result is false.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            Notify<T>(handler, memberExpression);

            return true;
        }

        public static void Notify<T>(this PropertyChangedEventHandler handler, Expression<Func<T>> memberExpression)
        {
            // Without subscribers the expression is never inspected.
            if (handler != null)
            {
                var property = GetMemberName(memberExpression);
                handler.Invoke(property.Item2, new PropertyChangedEventArgs(property.Item1));
            }
        }

        public static System.Tuple<string, object> GetMemberName<T>(Expression<Func<T>> memberExpression)
        {
            if (memberExpression == null)
            {
                throw new System.ArgumentNullException("memberExpression");
            }

            var expression = memberExpression.Body as MemberExpression;

            if (expression == null)
            {
                throw new ArgumentException("lambda must return a property");
            }

            // The owner can be recovered only when the member is read directly off a constant, as
            // with this in () => this.Price.
            var constant = expression.Expression as ConstantExpression;

            if (constant != null)
            {
                // Compiles and runs a lambda returning that constant to get the owner object,
                // which is done on every notification.
                var value = Expression.Lambda(constant).Compile().DynamicInvoke();

                return new System.Tuple<string, object>(expression.Member.Name, value);
            }

            // A static property or a longer path such as () => a.B.C has no constant owner and
            // lands here.
            throw new System.ArgumentNullException("memberExpression");
        }

        /// <summary>
        /// Returns only the member name and needs no owner, so static and nested accesses work
        /// here.
        /// </summary>
        public static string GetPropertyName<T>(Expression<Func<T>> memberExpression)
        {
            if (memberExpression == null)
            {
                throw new System.ArgumentNullException(nameof(memberExpression));
            }

            if (!(memberExpression.Body is MemberExpression expression))
            {
                throw new ArgumentException("lambda must return a property");
            }

            return expression.Member.Name;
        }
    }
}
