/*
 * Contract for formatting a DateTime as a Persian string, in short or long form.
 */
using System;

namespace Velnefen.Framework
{
    public interface IPersianDateTimeFormatter
    {
        string ToPersianDateTimeString(DateTime dt, bool @long);
    }
}
