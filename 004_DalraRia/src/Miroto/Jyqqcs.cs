/*
 * Holds seven public string properties that stay null until assigned; the class has no logic or
 * checks of its own.
 */
namespace DalraRia.Miroto
{
    public class Jyqqcs
    {
  
        public string Dealid { get; set; }

        public string Clientid { get; set; }

        public string Clientip { get; set; }

        public string Serviceid { get; set; }

        public string Asynserviceid { get; set; }

        public string Bwlx { get; set; }

        public string Body { get; set; }

        public Jyqqcs()
        {
          
        }




    }
}
