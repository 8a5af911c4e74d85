/*
 * Data holder for a login reply, with snake_case field names matching the JSON keys read by
 * ToObject. last_reminder_ts is typed object, so its shape is left to the caller.
 */
namespace BRITEVEX.Shared.API.Model.Auth
{
    public class LoginResponse
    {
        public string user_id;
        public string session_id;
        public string session_token;

        public double welcome_bonus;
        public bool trs_state;
        public int session_type;
        public string user_registration_state;
        public double status_bonus;

        public bool is_associated;
        public int cool_down;
        public object last_reminder_ts;
        public int the_new_user_cool_down;
        public int the_new_user_up_to_days;
    }
}
