/*
 * Holds the take-bonus request fields that WeChatSingleton serializes to JSON; Init and UnInit do
 * nothing.
 */
namespace WeChatNetwork
{
    public class TakeBonusStruct : Singleton<TakeBonusStruct>
    {
        public int user_id;
        public int amount;
        public string sign;
        public bool is_open;

        protected override void Init()
        {
               
        }
        
        protected override void UnInit()
        {
              
        }
    }
}
