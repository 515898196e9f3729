/*
 * Resolves the name of the member or method a lambda refers to, so callers can get a property or
 * method name as a string from an expression rather than a literal. Each public overload takes
 * either a value-returning or a void lambda, checks it for null and hands its body to one private
 * resolver. The resolver reads member accesses and method calls directly and unwraps a conversion
 * node first. Any other body shape is rejected with an ArgumentException.
 */
namespace JalvaDor.Framework.Utils
{
    #region using

    using System;
    using System.Linq.Expressions;

    #endregion

    public static class PropertyHelper
    {
        /// <summary>
        /// The instance is never read; it only lets T be inferred, so a call like
        /// obj.GetMemberName(x =&gt; x.Name) needs no explicit type argument.
        /// </summary>
        public static string GetMemberName<T>(this T instance, Expression<Func<T, object>> expression)
        {
            return GetMemberName<T>(expression);
        }

        public static string GetMemberName<T>(Expression<Func<T, object>> expression)
        {
            if (expression == null)
                throw new ArgumentException("Error_ArgumentNull");

            return GetMemberName(expression.Body);
        }

        /// <summary>
        /// Same as the value-returning overload, but for void lambdas such as x =&gt; x.Save(),
        /// whose body is the method call itself.
        /// </summary>
        public static string GetMemberName<T>(this T instance, Expression<Action<T>> expression)
        {
            return GetMemberName<T>(expression);
        }

        public static string GetMemberName<T>(Expression<Action<T>> expression)
        {
            if (expression == null)
                throw new ArgumentException("Error_ArgumentNull");

            return GetMemberName(expression.Body);
        }

        /// <summary>
        /// Checks the body's node type in a fixed order and returns the first name it finds; the
        /// result is only a name, never a value.
        /// </summary>
        private static string GetMemberName(Expression expression)
        {
            if (expression == null)
                throw new ArgumentException("Error_ArgumentNull");

            if (expression is MemberExpression)
            {
                var memberExpression = (MemberExpression)expression;

                return memberExpression.Member.Name;
            }

            if (expression is MethodCallExpression)
            {
                var methodCallExpression = (MethodCallExpression)expression;

                return methodCallExpression.Method.Name;
            }

            // When a value-type member is returned as object, as in x => x.Count, the body is a
            // conversion wrapping the member access, so the name lies one level down.
            if (expression is UnaryExpression)
            {
                var unaryExpression = (UnaryExpression)expression;

                return GetMemberName(unaryExpression);
            }

            throw new ArgumentException("ERROR_NotMemberOfInstance");
        }

        private static string GetMemberName(UnaryExpression unaryExpression)
        {
            if (unaryExpression.Operand is MethodCallExpression)
            {
                var methodExpression = (MethodCallExpression)unaryExpression.Operand;

                return methodExpression.Method.Name;
            }

            // Any operand that is neither a method call nor a member access fails this cast with
            // an InvalidCastException rather than the ArgumentException used above.
            return ((MemberExpression)unaryExpression.Operand).Member.Name;
        }
    }
}
