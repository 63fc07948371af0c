/*
 * Parameterless exception whose type alone distinguishes it from others.
 */
using System;
namespace OBVETEC.Entites.Exceptions
{
    public class TimeoutApplicationException : Exception
    {
        public TimeoutApplicationException()
        { }
    }
}
