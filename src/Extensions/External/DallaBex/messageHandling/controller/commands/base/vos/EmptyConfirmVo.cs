/*
 * Value object with no members, usable as a payload carrying no data.
 */
namespace Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos {
	public class EmptyConfirmVo {
	}
}
