/*
 * Groups dotted text keys as string constants, one class per screen area or concern, all deriving
 * from an empty base. The classes carry no logic or state: code refers to a constant by class and
 * name, and the string value is what gets looked up, so the value, not the constant name, is what
 * a translation entry must match. Because these are const fields, their values are copied into
 * every compiled reference, so changing a value means rebuilding whatever uses it.
 */
namespace bravivan.mobile
{
    /// <summary>
    /// Base type for the key groups; it declares no members, so deriving from it adds nothing
    /// beyond a common type.
    /// </summary>
    public class LocalisationText
    {
        /// <summary>
        /// Explicit empty constructor; the derived classes declare none, so each gets a default
        /// constructor that calls this one.
        /// </summary>
        public LocalisationText()
        {
        }
    }

    /// <summary>
    /// Keys for sign-in, sign-out, password and profile screens; the values start with account.
    /// except for the last four pairs.
    /// </summary>
    public class AccountLocalisationText:LocalisationText
    {
        public const string Account_Confirm_Password = "account.confirm.password";
        public const string Account_Dont_Have_An_Account = "account.dont.have.account";
        public const string Account_Forgotten_Your_Password = "account.forgotten.your.password";
        public const string Account_Log_Out_Message = "account.log.out.message";
        public const string Account_Password_Not_Match = "account.password.not.match";
        public const string Account_Password_Reset_Request_Sent = "account.password.reset.request.sent";
        public const string Account_Password_Reset_Sent_Message = "account.password.reset.sent.message";
        public const string Account_Reset_Password = "account.reset.password";
        public const string Account_Sign_In = "account.sign.in";
        public const string Account_Sign_In_To_Your_Account = "account.sign.in.to.your.account";
        public const string Account_Update_Password = "account.update.password";
        public const string Account_Update_Profile = "account.update.profile";
        public const string Account_Validation_Error = "account.validation.error";

        /// <summary>
        /// Several keys come in pairs: a base key and the same string with a .message suffix, as
        /// here.
        /// </summary>
        public const string Account_Sex_At_Birth = "account.sex.at.birth";
        public const string Account_Sex_At_Birth_Message = "account.sex.at.birth.message";

        public const string Account_Invalid_Date_Of_Birth = "account.invalid.date.of.birth";
        public const string Account_Invalid_Date_Of_Birth_Message = "account.invalid.date.of.birth.message";

        /// <summary>
        /// These last four pairs use the prefix accont. in their values while the names say
        /// Account, so a translation entry has to use the value exactly as written.
        /// </summary>
        public const string Account_Invalid_Last_Name = "accont.invalid.last.name";
        public const string Account_Invalid_Last_Name_Message = "accont.invalid.last.name.message";

        public const string Account_Invalid_First_Name = "accont.invalid.first.name";
        public const string Account_Invalid_First_Name_Message = "accont.invalid.first.name.message";

        public const string Account_Invalid_Email = "accont.invalid.email";
        public const string Account_Invalid_Email_Message = "accont.invalid.email.message";

        public const string Account_Invalid_Password = "accont.invalid.password";
        public const string Account_Invalid_Password_Message = "accont.invalid.password.message";
    }

    /// <summary>
    /// Keys for app-wide notices, including the blocked-app pair and a notice split over several
    /// keys.
    /// </summary>
    public class BravivanLocalisationText : LocalisationText
    {
        public const string Bravivan_App_Blocked = "bravivan.app.blocked";
        public const string Bravivan_App_Blocked_Message = "bravivan.app.blocked.message";

        public const string Bravivan_Notice_Title = "bravivan.notice.title";
        /// <summary>
        /// Message1 and Message2 are separate keys, so each needs its own translation entry.
        /// </summary>
        public const string Bravivan_Notice_Message1 = "bravivan.notice.message1";
        public const string Bravivan_Notice_Message2 = "bravivan.notice.message2";
        public const string Bravivan_Notice_From_Team = "bravivan.notice.from.team";
    }

    /// <summary>
    /// Keys for the outdated operating-system notice: one key shared by both platforms and a
    /// separate description key each for Android and iOS.
    /// </summary>
    public class DeviceLocalisationText : LocalisationText
    {
        /// <summary>
        /// Unlike the other keys in this group, this value keeps OS in upper case; any entry for it
        /// has to use the same casing.
        /// </summary>
        public const string Device_Outdated_OS_Version = "device.outdated.OS.version";
        public const string Device_Outdated_Android_Version_Desc = "device.outdated.android.version.desc";
        public const string Device_Outdated_IOS_Version_Desc = "device.outdated.ios.version.desc";
    }

    /// <summary>
    /// Holds a single key; the registration flow has its own privacy key, Register_Legal_Privacy,
    /// with a different value.
    /// </summary>
    public class LegalLocalisationText : LocalisationText
    {
        public const string Legal_Privacy = "legal.privacy";
    }

    /// <summary>
    /// Keys for account creation: password-rule hints, email checks, profile and confirmation
    /// steps, email verification with resend, and the legal agreement.
    /// </summary>
    public class RegisterLocalisationText : LocalisationText
    {
        public const string Register_Welcome_Message = "register.welcome.message";
        public const string Register_ConfirmPassword = "register.confirm.password";
        public const string Register_Email_Invalid = "register.email.invalid";
        /// <summary>
        /// The limits themselves live in the translated text and the validator, not in this key.
        /// </summary>
        public const string Register_Password_Character_Length = "register.password.character.length";
        public const string Register_Password_One_Lower_Letter = "register.password.one.lower.letter";
        /// <summary>
        /// This value has no one. segment, unlike the neighbouring rule keys, so it cannot be
        /// derived from the constant name.
        /// </summary>
        public const string Register_Password_One_Capital_Letter = "register.password.capital.letter";
        public const string Register_Password_One_Number = "register.password.one.number";
        public const string Register_Password_One_Symbol = "register.password.one.symbol";
        public const string Register_Password_No_Space = "register.password.no.space";
        public const string Register_Password_Match = "register.password.match";
        public const string Register_Email_Already_In_Use = "register.email.already.in.use";

        public const string Register_Create_Your_Account = "register.create.your.account";

        public const string Register_Your_Profile = "register.your.profile";
        public const string Register_Your_Profile_Desc= "register.your.profile.desc";

        public const string Register_Confirm_Create = "register.confirm.create";
        public const string Register_Confirm_Desc = "register.confirm.desc";

        public const string Register_Verify_Your_Email = "register.verify.your.email";
        public const string Register_Verify_Your_Email_Desc = "register.verify.your.email.desc";

        public const string Register_Verify = "register.verify";
        public const string Register_Resend_Code = "register.resend.code";
        public const string Register_Code = "register.code";
        /// <summary>
        /// Resend and verify each have their own blocked key, and the key strings themselves hold
        /// no count of minutes.
        /// </summary>
        public const string Register_Resend_Blocked_Minutes = "register.resend.blocked.minutes";
        public const string Register_Verify_Blocked_Minutes = "register.verify.blocked.minutes";

        /// <summary>
        /// The three numbered parts are distinct from Register_Welcome_Message above, which has no
        /// part suffix, and each needs its own entry.
        /// </summary>
        public const string Register_Welcome_Message_Part_1 = "register.welcome.message.part.1";
        public const string Register_Welcome_Message_Part_2 = "register.welcome.message.part.2";
        public const string Register_Welcome_Message_Part_3 = "register.welcome.message.part.3";

        public const string Register_Legal_Title = "register.legal.title";
        public const string Register_Legal_Message_Part_1 = "register.legal.message.part.1";
        public const string Register_Legal_Message_Part_2 = "register.legal.message.part.2";
        /// <summary>
        /// Register_Legal_Terms_Conditions maps to register.legal.terms and Register_Legal_Privacy
        /// to register.legal.message.privacy, so the names do not mirror the shape of the values.
        /// </summary>
        public const string Register_Legal_Terms_Conditions = "register.legal.terms";
        public const string Register_Legal_Privacy = "register.legal.message.privacy";
    }

    /// <summary>
    /// Keys for the results screens: body regions, mass totals, intracellular and extracellular
    /// fluid, comparison, goal and tracking labels, and two empty-state pairs.
    /// </summary>
    public class ResultLocalisationText : LocalisationText
    {
        public const string Result_Age = "result.age";
        public const string Result_As_Percentage = "result.as.percentage";
        public const string Result_Average = "result.average";
        public const string Result_Compare = "result.compare";
        public const string Result_Core = "result.core";
        public const string Result_Extracellular_Fluid = "result.extracellular.fluid";
        public const string Result_Goal = "result.goal";
        public const string Result_Intracellular_Fluid = "result.intracellular.fluid";
        public const string Result_Left_Arm = "result.left.arm";
        public const string Result_Left_Leg = "result.left.leg";
        public const string Result_Left_Torso = "result.left.torso";
        public const string Result_Lower_Torso = "result.lower.torso";
        public const string Result_Month = "result.month";
        public const string Result_Right_Arm = "result.right.arm";
        public const string Result_Right_Leg = "result.right.leg";
        public const string Result_Right_Torso = "result.right.torso";
        public const string Result_Score_12 = "result.score.12";
        public const string Result_Set = "result.set";
        public const string Result_Total_Bone_Mass = "result.total.bone.mass";
        public const string Result_Total_Fat_Mass = "result.total.fat.mass";
        public const string Result_Total_Muscle_Mass = "result.total.muscle.mass";
        public const string Result_Total_Water_Mass = "result.total.water.mass";
        public const string Result_Track = "result.track";
        public const string Result_What_Changed = "result.what.changed";
        public const string Result_You = "result.you";
        public const string Result_Your_Fat = "result.your.fat";
        public const string Result_Your_Muscle = "result.your.muscle";

        /// <summary>
        /// Title and description pair for the case of no average data, following the same
        /// base-plus-.desc pattern used in the registration keys.
        /// </summary>
        public const string Result_No_Average_Data = "result.no.average.data";
        public const string Result_No_Average_Data_Desc = "result.no.average.data.desc";


        public const string Result_Age_Not_Set = "result.age.not.set";
        public const string Result_Age_Not_Set_Desc = "result.age.not.set.desc";
    }

    /// <summary>
    /// Keys for error messages; each value starts with error.message. although the class name
    /// refers to services.
    /// </summary>
    public class ServiceLocalisationText : LocalisationText
    {
        /// <summary>
        /// Several values here are spelled differently from the constant names, such as againg here
        /// and lenght in the max-length keys, and lookups use the value as written.
        /// </summary>
        public const string ErrorMessage_Error_Try_Again_Later = "error.message.error.please.try.againg.later";

        public const string ErrorMessage_Email_Mandatory = "error.message.email.mandatory";
        public const string ErrorMessage_Invalid_Email_Address = "error.message.invalid.email.address";
        public const string ErrorMessage_Email_Address_Max_Length = "error.message.email.address.max.lenght";

        public const string ErrorMessage_User_Not_Found = "error.message.user.not.found";
        public const string ErrorMessage_Confirm_Email_Address = "error.message.confirm.email.address";

        public const string ErrorMessage_Incorrect_Credential = "error.message.incorrect.credentials";
        public const string ErrorMessage_Incorrect_Credential_Message = "error.message.incorrect.credentials.message";

        public const string ErrorMessage_Password_Mandatory = "error.message.password.mandatory";

        /// <summary>
        /// The value ends in no.internet.message, not in a try-again-later form as the constant
        /// name reads.
        /// </summary>
        public const string ErrorMessage_No_Internet_Try_Again_Later = "error.message.no.internet.message";
        public const string ErrorMessage_Password_Strength_Desc = "error.message.password.strength.desc";

        public const string ErrorMessage_First_Name_Mandatory = "error.message.first.name.mandatory";
        public const string ErrorMessage_First_Name_Max_Length = "error.message.first.name.max.lenght";

        public const string ErrorMessage_Last_Name_Mandatory = "error.message.last.name.mandatory";
        public const string ErrorMessage_Last_Name_Max_Length = "error.message.last.name.max.lenght";

        public const string ErrorMessage_Select_Gender = "error.message.select.gender";

        public const string ErrorMessage_Invalid_Date_Of_Birth = "error.message.date.of.birth.invalid.date";
        public const string ErrorMessage_Invalid_Input = "error.message.invalid.input";
        public const string ErrorMessage_User_Already_Exist = "error.message.user.already.exist";
        public const string ErrorMessage_Account_Already_Exist = "error.message.account.already.exist";
        public const string ErrorMessage_Invalid_Verification_Code = "error.message.invalid.verification.code";
    }

    /// <summary>
    /// Keys reused across screens: buttons, field labels, male and female labels, and metric names.
    /// </summary>
    public class SharedLocalisationText : LocalisationText
    {
        public const string Shared_Back = "shared.back";
        public const string Shared_BMI = "shared.bmi";
        public const string Shared_BMR = "shared.bmr";
        public const string Shared_Bravivan_Score = "shared.bravivan.score";
        public const string Shared_Bone = "shared.bone";
        public const string Shared_Cancel = "shared.cancel";
        public const string Shared_Cellular_Integrity = "shared.cellular.integrity";
        public const string Shared_Company_Slogan = "shared.company.slogan";
        public const string Shared_Email = "shared.email";

        public const string Shared_Error = "shared.error";
        public const string Shared_Fat = "shared.fat";
        public const string Shared_Fat_Free = "shared.fat.free";
        public const string Shared_Female = "shared.female";
        public const string Shared_First_Name = "shared.first.name";
        public const string Shared_Last_Name = "shared.last.name";
        public const string Shared_Leg_Muscle_Score = "shared.leg.muscle.score";
        public const string Shared_Male = "shared.male";
        public const string Shared_Name = "shared.name";
        public const string Shared_Date_Of_Birth = "shared.date.of.birth";
        public const string Shared_Sex_At_Birth = "shared.sex.at.birth";
        public const string Shared_Metabolic_Age = "shared.metabolic.age";
        /// <summary>
        /// The value is shared.musle, so that is the string a translation entry must carry.
        /// </summary>
        public const string Shared_Muscle = "shared.musle";
        public const string Shared_OK = "shared.ok";
        public const string Shared_Physique_Score = "shared.physique.score";
        public const string Shared_Confirm = "shared.confirm";
        public const string Shared_Proceed = "shared.proceed";
        public const string Shared_Validation_Error = "shared.validation.error";
        public const string Shared_Visceral_Fat = "shared.visceral.fat";
        public const string Shared_Water = "shared.water";
        public const string Shared_Weight = "shared.weight";
        public const string Shared_Gender = "shared.gender";
        public const string Shared_Password = "shared.password";
        public const string Shared_No_Internet = "shared.no.internet";
        /// <summary>
        /// Both names contain No_ but their values do not: they are shared.disagree and
        /// shared.agree.proceed.
        /// </summary>
        public const string Shared_No_Disagree = "shared.disagree";
        public const string Shared_No_Agree_Proceed = "shared.agree.proceed";

        public const string Shared_Security_Error = "shared.security.error";
    }

    /// <summary>
    /// Keys for user-area screens such as profile, password change, help and logout, kept apart
    /// from the similarly named Account keys that use the account. prefix.
    /// </summary>
    public class UserLocalisationText : LocalisationText
    {
        public const string User_Change_Password = "user.change.password";
        public const string User_Hello = "user.hello";
        public const string User_Help_Center = "user.help.center";
        public const string User_Logout = "user.logout";
        public const string User_New_Password = "user.new.password";
        public const string User_No_Scan_Data_Message = "user.no.scan.data.message";
        public const string User_Profile = "user.profile";
        public const string User_Pull_Here_To_Refresh = "user.pull.here.to.refresh";
        public const string User_Update_Password = "user.update.password";
        public const string User_Update_Profile = "user.update.profile";
        /// <summary>
        /// One of three confirm-password keys, alongside Account_Confirm_Password and
        /// Register_ConfirmPassword, each with its own value.
        /// </summary>
        public const string User_Confirm_Password = "user.confirm.password";
    }
}
