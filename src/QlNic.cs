namespace Lannono
{
    /// <summary>
    /// The adapter the user named. Id is what the adapter library is given to name it (on Linux
    /// the interface name), Description is what the cmdlets show.
    /// </summary>
    public class QlNic
    {
        private string id;
        private string description;

        public QlNic(string id, string description) {
            this.id = id;
            this.description = description;
        }

        public string Id {
            get { return id; }
        }

        public string Description {
            get { return description; }
        }
    }
}
