/*
 * Extends WebSiteVoteInfo with ResultList, a settable list of WebSiteVoteResult values.
 */
using System.Collections.Generic;
using Model;

namespace Entity
{
    public class Vote : WebSiteVoteInfo
    {
        public IList<WebSiteVoteResult> ResultList { get; set; }
    }
}
