/*
 * Pairs an error message with a string index.
 */
using Newtonsoft.Json;
using System;

namespace DalraRia
{
    public class DeclareError
    {
        public string Index { get; set; }
        public string Message { get; set; }
    }
}
