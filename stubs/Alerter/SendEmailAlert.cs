// Stand-in for the outside alerting plug-in's data protocol (AlerterDataProtocols.SendEmailAlert): one mail to the given
// users and to the members of the given groups (ids of renrorel's UsersManager), with files attached.
using System;
using System.Collections.Generic;

namespace AlerterDataProtocols
{
    public class SendEmailAlert
    {
        public SendEmailAlert()
        {
            GroupsIds = new List<Guid>();
            UsersIds = new List<Guid>();
            FilesToAttach = new List<string>();
        }

        public List<Guid> GroupsIds { get; private set; }
        public List<Guid> UsersIds { get; private set; }
        public string MessageSubject { get; set; }
        public string MessageBody { get; set; }
        public bool SendHtmlEmail { get; set; }
        public List<string> FilesToAttach { get; private set; }
    }
}
