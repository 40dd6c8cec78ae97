/*
 * Tests shared helpers: AES sign-in codes, colour attributes read from enum values, turning API
 * responses into a failure or null, and keeping a membership-cancel request intact through
 * protobuf-net serialization.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.User;
using bravivan.shared.constant.enums;
using bravivan.shared.security;

namespace bravivan.shared.Tests;

public class SharedTests
{
    [Fact]
    public void Website_QR_sign_in_code_round_trips_through_AES_only_with_the_same_code()
    {
        var aes = new AES();
        var userId = Guid.NewGuid().ToString();

        // The code string is the key; the same code must be given to Decrypt.
        var cipher = aes.Encrypt(userId, "kiosk-code-42");

        Assert.NotEqual(userId, cipher);
        Assert.Equal(userId, aes.Decrypt(cipher, "kiosk-code-42"));
        // Query-string decoding turns '+' into a space, and Decrypt still recovers the id from
        // such text.
        Assert.Equal(userId, aes.Decrypt(cipher.Replace("+", " "), "kiosk-code-42"));
        // A different code yields text other than the id; no exception is expected.
        Assert.NotEqual(userId, aes.Decrypt(cipher, "another-code"));
    }

    [Fact]
    public void Wheel_colour_is_read_from_the_colour_code_attribute()
    {
        Assert.Equal("#15b54e", EnumAttributes.Get<MeasurementColourCodeAttribute>(MeasurementColour.Green).ColourCode);
        Assert.Equal("green", EnumAttributes.Get<PhysiqueScoreColourAttribute>(PhysiqueScoreType.StandardOptimal).Colour);
        // 99 is not a defined MeasurementColour, so there is no attribute to read, and the lookup
        // throws.
        Assert.Throws<InvalidOperationException>(() => EnumAttributes.Get<MeasurementColourCodeAttribute>((MeasurementColour)99));
    }

    [Fact]
    public void Response_validator_passes_a_failure_on_and_lets_a_success_through()
    {
        // A successful response gives null, meaning there is no failure to return.
        Assert.Null(ResponseValidator.Validate(Response<EmptyDataResponse>.Success()));

        var failed = ResponseValidator.Validate(Response<EmptyDataResponse>.Fail("error.message.user.not.found", 404, true));

        Assert.False(failed.IsSuccessful);
        Assert.Equal(404, failed.StatusCode);
        Assert.Equal("error.message.user.not.found", failed.Error.Errors[0]);
        // A null response becomes a failure with status 500.
        Assert.Equal(500, ResponseValidator.Validate<EmptyDataResponse>(null).StatusCode);
    }

    [Fact]
    public void Membership_delete_request_keeps_its_cancel_date_through_the_gRPC_serializer()
    {
        var sent = new DeleteUserMembershipRequest { UserMembershipId = "m-1", CancelDate = "01-02-2026" };

        // DeepClone serializes and deserializes with protobuf-net, so CancelDate must be a
        // serialized member to survive.
        Assert.Equal("01-02-2026", ProtoBuf.Serializer.DeepClone(sent).CancelDate);
    }
}
