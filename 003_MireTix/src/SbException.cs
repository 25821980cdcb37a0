/*
 * Declares an exception type that adds no members of its own to Exception.
 */
using System;

namespace MireTix
{
    public class SbException : Exception
    {
    }
}
