/*
 * Exception whose message is string.Format(format, args), e.g. ("{0} rows", 3) gives "3 rows".
 */
using System;
using Jetbrains.Annotations;

namespace Forooshgah
{
    public class BusinessException : ApplicationException
    {
        [StringFormatMethod("format")]
        public BusinessException(string format, params object[] args) : base(string.Format(format, args))
        {
        }
    }
}
