/*
 * Names the one localization ID table as a uint constant, with None as zero.
 */
#pragma warning disable 1591 // disable warning for missing documentation
namespace WelteVik.Generated;

public enum LocalizationIdTableEnum : uint {
	None = 0,
	IdTable = 415617831,
};
