/*
 * Web API controller with fixed responses. Both Get actions return constant strings whatever the
 * id, and Post, Put and Delete accept input but do nothing with it.
 */
using System.Collections.Generic;
using System.Web.Http;
namespace Pkham.Controllers
{
    public class ValuesController : ApiController
    {
        
        public IEnumerable<string> Get()
        {
            return new string[] { "value1", "value2" };
        }
        
        public string Get(int id)
        {
            return "value";
        }
        
        public void Post([FromBody] string value)
        {
        }
        
        public void Put(int id, [FromBody] string value)
        {
        }
        
        public void Delete(int id)
        {
        }
    }
}
