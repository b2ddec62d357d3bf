using System;
using Garvovex.Printing.Sense.Domain.Model;
using Xunit;

namespace Garvovex.Printing.Sense.DomainModel.Tests
{
    public class DomainEqualityTests
    {
        /// <summary>
        /// Fixed id and dates, so two calls give users that are equal field for field. Tags must
        /// already hold a collection, because the tests add to it without creating it.
        /// </summary>
        static User NewUser() => new User
        {
            ID = new Guid("0b8d1f35-6a0c-4c77-9f55-8a5d2c7b1a11"),
            CreatedDate = new DateTime(2020, 1, 2),
            ModifiedDate = new DateTime(2020, 3, 4),
            ModifiedByUserName = "admin",
            UserId = "jdoe",
            UserDirectory = "CORP",
            Name = "John Doe"
        };

        [Fact]
        public void UsersWithTheSameIdentityAndFlagsAreEqualWhateverTheirRolesAndTags()
        {
            // Roles and Tags take part in neither Equals nor GetHashCode.
            var other = NewUser();
            other.Roles = new[] { "RootAdmin" };
            other.Tags.Add(new Tag());

            Assert.Equal(NewUser(), other);
            Assert.Equal(NewUser().GetHashCode(), other.GetHashCode());
        }

        [Fact]
        public void UsersDifferingInARepositoryFieldACaseOrAFlagAreNotEqual()
        {
            var modified = NewUser();
            // A one-second change of ModifiedDate already breaks equality. UserId is compared
            // case-sensitively, and the Inactive flag counts too.
            modified.ModifiedDate = modified.ModifiedDate.AddSeconds(1);
            var otherCase = NewUser();
            otherCase.UserId = "JDOE";
            var inactive = NewUser();
            inactive.Inactive = true;

            Assert.NotEqual(NewUser(), modified);
            Assert.NotEqual(NewUser(), otherCase);
            Assert.NotEqual(NewUser(), inactive);
            // Another domain type with the same ID is never equal to a user.
            Assert.False(NewUser().Equals(new Tag { ID = NewUser().ID }));
        }
    }
}
