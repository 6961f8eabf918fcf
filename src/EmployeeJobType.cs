/// <summary>
/// An employee's job, cast from the saved job-type number. The catalogue writes numbers from 1 to 26;
/// nothing in the code ties a name to one of them, so the members keep the default numbering.
/// </summary>
public enum EmployeeJobType {
	Clerk,
	Designer,
	Accountant,
	Programmer,
	Architect,
	Marketer,
	Engineer,
	Singer,
	Actor,
	Tycoon,
	MovieDirector,
	Athlete,
	SportManager,
	Scientist,
	Politician,
	Chef,
	Artist,
	ITGenius
}
